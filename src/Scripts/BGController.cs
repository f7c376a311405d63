/*
 * Scrolls the texture of the renderer's shared material downward, with the offset wrapping between
 * 0 and 1.
 */
using UnityEngine;

public class BGController : MonoBehaviour
{
    public float scrollSpeed;

    // Update is called once per frame
    void Update()
    {
        var y = Mathf.Repeat(Time.time*scrollSpeed,1);
        Vector2 offset = new Vector2(0,-y);
        GetComponent<Renderer>().sharedMaterial.SetTextureOffset("_MainTex",offset);
    }
}

using UnityEngine;

public class Rotate : MonoBehaviour
{
    public float rotateSpeed;
    private Vector3 rotateVec;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // rotateSpeed is degrees per second about z. Its sign sets the direction.
        rotateVec = new Vector3(0,0,rotateSpeed*Time.deltaTime);
        transform.Rotate(rotateVec);
    }
}

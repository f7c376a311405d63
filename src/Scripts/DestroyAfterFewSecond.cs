using UnityEngine;

public class DestroyAfterFewSecond : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Removes the object five seconds after it starts, whatever happens meanwhile.
        Invoke("DestroyMyself",5f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void DestroyMyself(){
        Destroy(this.gameObject);
    }
}

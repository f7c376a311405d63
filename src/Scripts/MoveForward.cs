using UnityEngine;

public class MoveForward : MonoBehaviour
{
    public float speed;
    public Vector3 moveVec;
    // Update is called once per frame
    void Update()
    {
        // Moves opposite to moveVec: (0,1,0) moves the object down.
        transform.position -= moveVec*speed*Time.deltaTime;
    }
}

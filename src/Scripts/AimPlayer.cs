using UnityEngine;

public class AimPlayer : MonoBehaviour
{
    public float speed;
    // Start is called before the first frame update
    void Start()
    {
        GameObject player = GameObject.FindWithTag("Player");
        if(player){
            Vector3 diff = (player.transform.position-transform.position).normalized;
            // Points the local down axis at the player, because Update moves along negative up.
            this.transform.rotation = Quaternion.FromToRotation(Vector3.down,diff);
        }
    }

    // Update is called once per frame
    void Update()
    {
        transform.position -= transform.up *speed*Time.deltaTime;
    }
}

/*
 * Moves an enemy bullet in a straight line toward where the player was when it spawned, with a
 * random angular spread. It raises the shared enemy-shot count when it spawns and lowers it when
 * it dies.
 */
using UnityEngine;

public class EnemyShotController : MonoBehaviour
{
    public float speed;
    Vector3 direction;
    UIManager uIManager;
    GameObject player;
    public float angleError;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindWithTag("Player");
        GameObject UI = GameObject.FindWithTag("GameController");
        uIManager = UI.GetComponent<UIManager>();
        uIManager.enemyShotNum ++;
        setDirection(player);
    }

    // Update is called once per frame
    void Update()
    {
        this.transform.position += direction*speed*Time.deltaTime;
    }
    public void setDirection(GameObject player){
        direction = player.transform.position - transform.position;
        // The error is spread evenly between -angleError and +angleError degrees. With angleError
        // 10, a Random.value of 0.75 turns the aim by 5 degrees.
        var error = (Random.value-0.5f)*2*angleError;
        direction = Quaternion.Euler(0,0,error)*direction;
        direction = direction.normalized;
    }
    void OnCollisionEnter2D(Collision2D col){
        if(col.gameObject.tag == "Shot"){
            killMyself();
        }
    }
    public void killMyself(){
        uIManager.enemyShotNum --;
        Destroy(this.gameObject);
    }
}

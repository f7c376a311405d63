/*
 * Moves a player shot that bounces off what it hits and returns itself to the shot stock when it
 * leaves the screen. Each collision makes it grow 5% in scale and gain score value.
 */
using UnityEngine;

public class ShotController : MonoBehaviour
{
    public float speed;
    Vector3 direction;
    UIManager uIManager;
    public int scoreGain;
    public int rate;
    // Start is called before the first frame update
    void Start()
    {
        GameObject UI = GameObject.FindWithTag("GameController");
        uIManager = UI.GetComponent<UIManager>();
        // rate starts at -scoreGain, so the first collision brings it to 0, and each further
        // collision adds scoreGain.
        rate = -scoreGain;
    }

    // Update is called once per frame
    void Update()
    {
        this.transform.position += direction * speed * Time.deltaTime;
    }
    public void setDirection(GameObject player){
        direction = transform.position - player.transform.position;
        direction = direction.normalized;
    }
    void OnCollisionEnter2D(Collision2D col){
        // Enemy shots and capsules do not deflect it, but they still add to its rate and size.
        if(col.gameObject.tag != "EnemyShot" && col.gameObject.tag != "Item0" && col.gameObject.tag != "Item1"){
            foreach(ContactPoint2D cp in col.contacts){
                direction = Vector2.Reflect(direction,cp.normal);
            }
        }
        rate += scoreGain;
        this.transform.localScale = new Vector3(this.transform.localScale.x*1.05f,this.transform.localScale.y*1.05f,this.transform.localScale.z*1.05f);
    }
    void OnBecameInvisible(){
            uIManager.shotNum ++;
            uIManager.setShot();
            Destroy(this.gameObject);
    }
}

/*
 * Handles the death of an enemy or boss core hit by a player shot. It spawns an explosion, reports
 * to its parent boss or lowers the enemy count, and adds its score.
 */
using UnityEngine;

public class EnemyDead : MonoBehaviour
{
    public GameObject explosion;
    public GameObject parent;
    public int score;
    UIManager uIManager; 
    // Start is called before the first frame update
    void Start()
    {
        GameObject UI = GameObject.FindWithTag("GameController");
        uIManager = UI.GetComponent<UIManager>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void OnCollisionEnter2D(Collision2D col){
        if(col.gameObject.CompareTag("Shot")){
            ShotController shot = col.gameObject.GetComponent<ShotController>();
            // The shot's rate, which rises with each bounce, is added to this enemy's base score.
            score += shot.rate;
            killMyself();

        }
    }
    public void killMyself(){
        GameObject ex = Instantiate(this.explosion);
        ex.transform.position = transform.position;
        // A core with a parent boss is counted by that boss, not by enemyNum.
        if(parent){
            DestroyIfCoresAreDestroyed p = parent.GetComponent<DestroyIfCoresAreDestroyed>();
            p.ChildrenDestroyed();
        }else{
            uIManager.enemyNum--;
        }
        uIManager.setScore(score, transform.position);
        Destroy(this.gameObject);
    }
}

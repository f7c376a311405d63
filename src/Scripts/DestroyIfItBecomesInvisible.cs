/*
 * Removes an object a tenth of a second after it leaves every camera view, and lowers the matching
 * enemy or enemy-shot counter.
 */
using UnityEngine;

public class DestroyIfItBecomesInvisible : MonoBehaviour
{
    bool visible;
    UIManager uIManager;
    // Start is called before the first frame update
    void Start()
    {
        GameObject UI = GameObject.FindWithTag("GameController");
        uIManager = UI.GetComponent<UIManager>();
    }
    private void OnBecameInvisible(){
        // Only objects that have been seen once are scheduled, so ones spawned off screen survive
        // until they enter the view.
        if(visible){
            Invoke("DestroyMyself",0.1f);
            visible = false;
        }
    }
    
    private void OnBecameVisible(){
        if(!visible){
            visible = true;
        }
    }
    private void DestroyMyself(){
        // The removal is cancelled if the object became visible again during the delay.
        if(!visible){
            if(gameObject.tag == "Enemy"){
                uIManager.enemyNum--;
            }
            if(gameObject.tag == "EnemyShot"){
                uIManager.enemyShotNum --;
            }
            Destroy(this.gameObject);
        }
    }
}

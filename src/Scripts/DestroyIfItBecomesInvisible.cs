using UnityEngine;

public class DestroyIfItBecomesInvisible : MonoBehaviour
{
    bool flag;
    UIManager uIManager;
    // Start is called before the first frame update
    void Start()
    {
        GameObject UI = GameObject.FindWithTag("GameController");
        uIManager = UI.GetComponent<UIManager>();
    }
    private void OnBecameInvisible(){
        if(flag){
            Invoke("DestroyMyself",0.1f);
            flag = false;
        }
    }
    
    private void OnBecameVisible(){
        if(!flag){
            flag = true;
        }
    }
    private void DestroyMyself(){
        if(!flag){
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

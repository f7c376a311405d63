/*
 * Holds a formation of inactive enemies. setEnemy activates some of them, frees them from the
 * formation and destroys the empty container shortly after.
 */
using UnityEngine;

public class EnemySet : MonoBehaviour
{
    public GameObject[] enemies;
    public Vector3 moveVec;
    UIManager uIManager;
    public int SetType;
    // Start is called before the first frame update
    void Start()
    {
    }
    public int setEnemy(int n){
        GameObject UI = GameObject.FindWithTag("GameController");
        uIManager = UI.GetComponent<UIManager>();
        int setNum = 0;
        switch(SetType){
            // Type 0 gives odd counts, type 1 even counts and type 2 exactly n. For n = 4 they
            // give 3, 4 and 4, and for n = 1 each gives 1.
            case 0:
                setNum = ((n-1)/2)*2+1;
                break;
            case 1:
                setNum = (n/2)*2;
                if(setNum == 0){
                    setNum = 1;
                }
                break;
            case 2:
                setNum = n;
                break;
        }
        if(setNum>enemies.Length){
            setNum = enemies.Length;
        }
        // The clamped count is added to enemyNum and is also the value the caller gets back.
        uIManager.enemyNum += setNum;
        for(int i=0;i<setNum;i++){
            enemies[i].SetActive(true);
            if(enemies[i].GetComponent<MoveForward>()){
                enemies[i].GetComponent<MoveForward>().moveVec = moveVec;
            }
            enemies[i].transform.parent = null;
        }
        Invoke("killMyself",0.1f);
        return setNum;
    }
    void killMyself(){
        Destroy(this.gameObject);
    }
}

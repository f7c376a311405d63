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
        int inum = 0;
        switch(SetType){
            case 0:
                inum = ((n-1)/2)*2+1;
                break;
            case 1:
                inum = (n/2)*2;
                if(inum == 0){
                    inum = 1;
                }
                break;
            case 2:
                inum = n;
                break;
        }
        if(inum>enemies.Length){
            inum = enemies.Length;
        }
        uIManager.enemyNum += inum;
        for(int i=0;i<inum;i++){
            enemies[i].SetActive(true);
            if(enemies[i].GetComponent<MoveForward>()){
                enemies[i].GetComponent<MoveForward>().moveVec = moveVec;
            }
            enemies[i].transform.parent = null;
        }
        Invoke("killMyself",0.1f);
        return inum;
    }
    void killMyself(){
        Destroy(this.gameObject);
    }
}

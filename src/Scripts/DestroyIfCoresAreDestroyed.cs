/*
 * Destroys a boss once every entry in cores has reported its death through ChildrenDestroyed. It
 * then lowers the shared boss count and drops an item if it was the last boss alive.
 */
using UnityEngine;

public class DestroyIfCoresAreDestroyed : MonoBehaviour
{
    public GameObject[] cores;
    public GameObject explosion;
    public int score;
    public GameObject[] item;
    private int childrenNum;
    UIManager uIManager;
    // Start is called before the first frame update
    void Start()
    {
        GameObject UI = GameObject.FindWithTag("GameController");
        uIManager = UI.GetComponent<UIManager>();
        childrenNum = this.cores.Length;
    }

    public void ChildrenDestroyed(){
        this.childrenNum--;
        if(this.childrenNum < 1 ){
            killMyself();
        }
    }
    public void killMyself(){
        // The explosion and the score are only given for bosses with more than one core.
        if(cores.Length>1){
            GameObject ex = Instantiate(this.explosion);
            ex.transform.position = transform.position;
            uIManager.setScore(score,transform.position);
        }
        uIManager.bossNum--;
        int n = 0;
        // With two or more items the second one is dropped, otherwise the first.
        if(item.Length>1){
            n=1;
        }
        if(uIManager.bossNum == 0){
            putItem(n);
        }
        Destroy(this.gameObject);
    }
    void putItem(int n){
        GameObject i = Instantiate(item[n]);
        i.transform.position = transform.position;
    }
}

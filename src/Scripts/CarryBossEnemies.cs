/*
 * Carries a group of boss enemies down the screen and picks which of them fight by type and score.
 * Start activates or destroys entries of enemies, may set the Rotate speed of the first one, and
 * adds the number of active bosses to the shared bossNum count. The moveBosses coroutine then
 * lowers the carrier to Goal, releases the surviving children and destroys the carrier.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CarryBossEnemies : MonoBehaviour
{
    public GameObject[] enemies;
    public float speed;
    public int type;
    UIManager uIManager;
    Rotate rotate;
    public float Goal;
    // Start is called before the first frame update
    void Start()
    {
        GameObject UI = GameObject.FindWithTag("GameController");
        uIManager = UI.GetComponent<UIManager>();
        int randomNum=0;
        // Type 0 switches at scores 6000 and 12000, and type 1 at 10000 and 20000. Type 2 always
        // uses a single boss.
        switch(this.type){
            case 0:
                if(uIManager.gameScore<6000){
                    enemies[0].SetActive(true);
                    Destroy(enemies[1]);
                    Destroy(enemies[2]);
                    uIManager.bossNum +=1;
                }else if(uIManager.gameScore<12000){
                    Destroy(enemies[0]);
                    enemies[1].SetActive(true);
                    enemies[2].SetActive(true);
                uIManager.bossNum +=2;
                }else{
                    enemies[0].SetActive(true);
                    enemies[1].SetActive(true);
                    enemies[2].SetActive(true);
                    rotate = enemies[0].GetComponent<Rotate>();
                    // Random.Range with int arguments excludes the upper bound, so this gives -1,
                    // 0 or 1, and the rotation speed becomes -45, 0 or 45 degrees per second.
                    randomNum = Random.Range(0,3)-1;
                    rotate.rotateSpeed = randomNum*45;
                    uIManager.bossNum +=3;
                }
                break;
                case 1:
                if(uIManager.gameScore<10000){
                    enemies[0].SetActive(true);
                    Destroy(enemies[1]);
                    Destroy(enemies[2]);
                    uIManager.bossNum++;
                    rotate = enemies[0].GetComponent<Rotate>();
                    // The result here is -1 or 0. A result of 0 keeps the configured rotation
                    // speed, and -1 reverses it.
                    randomNum = Random.Range(0,2)-1;
                    if(randomNum == 0){
                        rotate.rotateSpeed = rotate.rotateSpeed*1;
                    }else{
                        rotate.rotateSpeed = rotate.rotateSpeed*-1;
                    }
                }else if(uIManager.gameScore<20000){
                    Destroy(enemies[0]);
                    enemies[1].SetActive(true);
                    enemies[2].SetActive(true);
                    uIManager.bossNum +=2;
                }else{
                    enemies[0].SetActive(true);
                    enemies[1].SetActive(true);
                    enemies[2].SetActive(true);
                    rotate = enemies[0].GetComponent<Rotate>();
                    randomNum = Random.Range(0,2)-1;
                    rotate.rotateSpeed = randomNum*45;
                    uIManager.bossNum +=3;
                }
                break;
                case 2:
                    enemies[0].SetActive(true);
                    rotate = enemies[0].GetComponent<Rotate>();
                    randomNum = Random.Range(0,2)-1;
                    if(randomNum == 0){
                        // The speed grows in size by the number of boss battles so far, in the
                        // direction chosen above.
                        rotate.rotateSpeed = rotate.rotateSpeed + uIManager.bossBattleNum;
                    }else{
                        rotate.rotateSpeed = -rotate.rotateSpeed - uIManager.bossBattleNum;
                    }
                    uIManager.bossNum++;
                break;
        }
        StartCoroutine("moveBosses");
    }
    private IEnumerator moveBosses(){
        while(this.transform.position.y>Goal){
            this.transform.position += Vector3.down*speed*Time.deltaTime;
            yield return null;
        }
        // Snaps to exactly Goal on arrival, because the last frame's step can overshoot. The x
        // position is reset to 0.
        this.transform.position = new Vector3(0,Goal,0);
        for(int i=0;i<enemies.Length;i++){
            // Destroyed children compare as false in Unity, so only the surviving ones are
            // detached before the carrier is destroyed.
            if(enemies[i]){
                enemies[i].transform.parent = null;
            }
        }
        Destroy(this.gameObject);
    }
}

/*
 * Runs the game's stages through a chain of coroutines. waitStart plays a guided opening: two
 * scripted waves, each followed by a boss and a capsule to collect. setFormation then spawns
 * bosses as the score rises and random formations up to enemyMax, and restarts itself until the
 * game is over.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    private UIManager uIManager;
    public GameObject[] formations;
    private EnemySet enemySet;

    // Start is called before the first frame update
    void Start()
    {
        uIManager = GetComponent<UIManager>();
        StartCoroutine("waitStart");
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private IEnumerator waitStart(){
        while(!Input.anyKeyDown){
            yield return null;
        }
        uIManager.titleUI.gameObject.SetActive(false);
        uIManager.messageUI.text = string.Empty;
        uIManager.start = true;
        yield return new WaitForSeconds(1);
        uIManager.messageUI.text = "Press Space/Fire Button to Shot";
        uIManager.shot = true;
        while(!(Input.GetButtonDown("Jump") || Input.GetButtonDown("Fire1") || Input.GetButtonDown("Fire2") || Input.GetButtonDown("Fire3"))){
            yield return null;
        }
        yield return new WaitForSeconds(1);
        uIManager.messageUI.text = string.Empty;
        GameObject EnemyFormation = Instantiate(formations[3]);
        enemySet = EnemyFormation.GetComponent<EnemySet>();
        // setEnemy adds to enemyNum right away, so the poll that follows sees the new wave.
        enemySet.setEnemy(4);
        yield return new WaitForSeconds(1);
        while(uIManager.enemyNum > 0){
            yield return new WaitForSeconds(1);
        }
        Instantiate(formations[13]);
        uIManager.bossBattleNum++;
        // bossNum only rises when the carrier's Start runs, so this wait keeps the poll below from
        // ending while the count is still 0.
        yield return new WaitForSeconds(1);
        while(uIManager.bossNum > 0){
            yield return new WaitForSeconds(1);
        }
        yield return new WaitForSeconds(1);
        uIManager.messageUI.text = "Get Yellow Capsule to Rise\nTotal Shot Number!";
        // Waits until no object tagged Item0 remains.
        while(GameObject.FindGameObjectWithTag("Item0")){
            yield return new WaitForSeconds(1);
        }
        yield return new WaitForSeconds(1);
        uIManager.messageUI.text = string.Empty;
        EnemyFormation = Instantiate(formations[0]);
        enemySet = EnemyFormation.GetComponent<EnemySet>();
        enemySet.setEnemy(3);
        yield return new WaitForSeconds(1);
        while(uIManager.enemyNum > 0){
            yield return new WaitForSeconds(1);
        }
        Instantiate(formations[14]);
        uIManager.bossBattleNum++;
        yield return new WaitForSeconds(1);
        while(uIManager.bossNum > 0){
            yield return new WaitForSeconds(1);
        }
        yield return new WaitForSeconds(1);
        uIManager.messageUI.text = "Get Purple Capsule to Rise\nPower of Reflect Barrier!";
        while(GameObject.FindGameObjectWithTag("Item1")){
            yield return new WaitForSeconds(1);
        }
        yield return new WaitForSeconds(1);
        uIManager.messageUI.text = "Hold Space/Fire Button\nto Use Reflect Barrier";
        yield return new WaitForSeconds(2);
        uIManager.messageUI.text = string.Empty;
        StartCoroutine("setFormation");
    }
    private IEnumerator setFormation(){
        // A new batch starts once at most one enemy remains, checked every two seconds.
        while(uIManager.enemyNum > 1){
            yield return new WaitForSeconds(2);
        }
        int setNum = 0;
        int num = Mathf.FloorToInt(uIManager.enemyMax-setNum);
        int limit = 0;
        // A boss is due when no boss is alive and bossBattleNum - 2 is below (gameScore - 3000) /
        // 2000. With bossBattleNum at 2 after the opening, a score of 5000 gives 0 < 1.
        if(uIManager.bossBattleNum-2<(uIManager.gameScore-3000)/2000 && 
            uIManager.bossNum == 0 && uIManager.gameScore>2000){
            uIManager.bossBattleNum++;
            Debug.Log("Boss:" + uIManager.bossBattleNum + " Point:"
                        + uIManager.gameScore/2000 + " Score:" + uIManager.gameScore);
            // Every seventh boss uses formations[15] and moves the count on by one more. Counts 5,
            // 11, 17 and so on use formations[14], and the rest use formations[13].
            if(uIManager.bossBattleNum%7 == 0){
                uIManager.bossBattleNum++;
                Instantiate(formations[15]);
            }else if((uIManager.bossBattleNum-2)%3 == 0 && uIManager.bossBattleNum>3){
                Instantiate(formations[14]);
            }else{
                Instantiate(formations[13]);
            }
            yield return new WaitForSeconds(3);
        }
        // Below 20000 points only formations 0 to 8 are drawn, and from then on 0 to 12.
        if(uIManager.gameScore<20000){
            limit = 9;
        }else{
            limit = 13;
        }
        int lastSet = 0;
        bool differentSet = false;
        while(setNum < num){
            int rndInt = 0;
            differentSet = false;
            // Draws again until the index differs from the last one. lastSet starts at 0, so the
            // first batch never uses formations[0].
            while(!differentSet){
                rndInt = Random.Range(0, limit);
                if(rndInt != lastSet){
                    differentSet = true;
                }
            }
            lastSet = rndInt;
            GameObject EnemyFormation = Instantiate(formations[rndInt]);
            enemySet = EnemyFormation.GetComponent<EnemySet>();
            // A formation may place fewer enemies than asked, so the loop keeps adding formations
            // until the total reaches num.
            setNum += enemySet.setEnemy(num-setNum);
            yield return new WaitForSeconds(3);
        }
        if(!uIManager.gameOver){
            StartCoroutine("setFormation");
        }
    }
}

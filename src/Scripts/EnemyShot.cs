/*
 * Makes an enemy fire at random intervals once it has first appeared on screen. waitStart waits
 * for visibility and then a random delay of up to baseDuration. shootAShot then fires at most one
 * bullet every baseDuration seconds and restarts itself for the next cycle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyShot : MonoBehaviour
{
    public float baseDuration;
    public float baseShotRate;
    public GameObject shot;
    GameObject player;
    UIManager uIManager;
    private bool becameVisible;
    // Start is called before the first frame update
    void Start()
    {
        GameObject UI = GameObject.FindWithTag("GameController");
        player = GameObject.FindWithTag("Player");
        uIManager = UI.GetComponent<UIManager>();
        StartCoroutine("waitStart");
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private IEnumerator waitStart(){
        while(!becameVisible){
            yield return null;
        }
        var wait = Random.value * baseDuration;
        while(wait > 0){
            wait -= Time.deltaTime;
            yield return null;
        }
        StartCoroutine("shootAShot");
    }
    private IEnumerator shootAShot(){
        // baseShotRate is the chance to skip a cycle. A bullet is also held back when the live
        // enemy-shot count has reached the floor of enemyShotMax or the player is gone.
        if(Random.value>baseShotRate && uIManager.enemyShotNum < Mathf.FloorToInt(uIManager.enemyShotMax) && player){
               GameObject bullet = Instantiate(shot);
               bullet.transform.position = transform.position;
        }
        var wait = baseDuration;
        while(wait > 0){
            wait -= Time.deltaTime;
            yield return null;
        }
        StartCoroutine("shootAShot");
    }
    void OnBecameVisible(){
        if(!becameVisible){
            becameVisible = true;
        }
    }
}

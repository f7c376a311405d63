/*
 * Controls the player's fighter: movement inside a box, shots fired on button release, and a
 * reflect barrier shown while a fire button is held. A press starts countKeyDown and a release
 * starts countKeyUp. Each one first waits barrierLag seconds for the button state to last, then
 * drains or refills the barrierPower kept in UIManager. A hit from a player shot, an enemy or an
 * enemy shot ends the game.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public float speed;
    public float vlimit;
    public float hlimit;
    public GameObject shot;
    public float shotInterval;
    public GameObject barrier;
    public GameObject fighter;
    public GameObject playerExplosion;
    public float shotRadius;
    public float barrierLag;
    public float barrierRecoverRate;
    private UIManager uIManager;
    private Transform fTransform;
    private bool barrierOn;
    private float shotCount;
    

    // Start is called before the first frame update
    void Start()
    {
        fTransform = fighter.transform;

        // "GameController"というタグを持ったゲームオブジェクトをUIManagerで捕まえてる
        GameObject UI = GameObject.FindWithTag("GameController");
        uIManager = UI.GetComponent<UIManager>();
    }

    // Update is called once per frame
    void Update()
    {
        Vector2 input = new Vector2( Input.GetAxisRaw("Horizontal"),
                                    Input.GetAxisRaw("Vertical"));
        // Normalizing makes diagonal movement as fast as straight movement.
        fTransform.position += (Vector3)input.normalized*speed*Time.deltaTime;
        // Clamps the fighter to ±hlimit horizontally and ±vlimit vertically.
        if(fTransform.position.x > hlimit){
            fTransform.position = new Vector3(hlimit,
                                                fTransform.position.y,
                                                fTransform.position.z);
        }
        if(fTransform.position.x < -hlimit){
            fTransform.position = new Vector3(-hlimit,
                                                fTransform.position.y,
                                                fTransform.position.z);
        }
        if(fTransform.position.y > vlimit){
            fTransform.position = new Vector3(fTransform.position.x,
                                                vlimit,
                                                fTransform.position.z);
        }
        if(fTransform.position.y < -vlimit){
            fTransform.position = new Vector3(fTransform.position.x,
                                                -vlimit,
                                                fTransform.position.z);
        }
        if(uIManager.shot){
            if(Input.GetButtonDown("Jump") || Input.GetButtonDown("Fire1") || Input.GetButtonDown("Fire2") || Input.GetButtonDown("Fire3")){
                StartCoroutine(countKeyDown());
            }
            if(Input.GetButtonUp("Jump") || Input.GetButtonUp("Fire1") || Input.GetButtonUp("Fire2") || Input.GetButtonUp("Fire3")){
                StartCoroutine(countKeyUp());
                // A shot is fired on release. A shotCount above 0 means the cooldown from
                // countTime is still running.
                if(uIManager.shotNum > 0 && shotCount<=0){
                    GameObject bullet = Instantiate(shot);
                    bullet.transform.position = transform.position+new Vector3(0,shotRadius,0);
                    ShotController bulletProperty = bullet.GetComponent<ShotController>();
                    // The bullet sits shotRadius above this object, so the direction from this
                    // object to the bullet points straight up.
                    bulletProperty.setDirection(this.gameObject);
                    uIManager.shotNum--;
                    uIManager.setShot();
                    // ShotController gives back the shotNum when the bullet leaves the screen.
                    StartCoroutine("countTime");
                    }
            }
        }
        
    }
    private IEnumerator countTime(){
        // The first decrement comes after a yield, so the cooldown lasts at least one full frame
        // even when shotInterval is 0.
        shotCount = shotInterval;
        while(shotCount>0){
            yield return null;
            shotCount -= Time.deltaTime;
        }
        shotCount = 0;
    }
    void OnCollisionEnter2D(Collision2D col){
        if(col.gameObject.CompareTag("Shot")|| col.gameObject.CompareTag("Enemy")||col.gameObject.CompareTag("EnemyShot")){
            GameObject ex = Instantiate(this.playerExplosion);
            ex.transform.position = transform.position;
            uIManager.gameOver = true;
            uIManager.messageUI.text = "Game Over\nPress Enter to Retry";
            // The high score is written to PlayerPrefs under HIGHSCORE and saved at once.
            PlayerPrefs.SetInt("HIGHSCORE",uIManager.highScore);
            Debug.Log(uIManager.highScore);
            PlayerPrefs.Save();
            Destroy(fighter.gameObject);
        }
    }
    private IEnumerator countKeyUp(){
        var count = 0f;
        // Recovery starts only after the button has stayed released for barrierLag seconds. A new
        // press ends both loops.
        while(!(Input.GetButton("Jump") || Input.GetButton("Fire1") || Input.GetButton("Fire2") || Input.GetButton("Fire3")) && count < barrierLag){
            count += Time.deltaTime;
            yield return null;
        }
        while(!(Input.GetButton("Jump") || Input.GetButton("Fire1") || Input.GetButton("Fire2") || Input.GetButton("Fire3")) && uIManager.barrierPower < uIManager.barrierPowerMax){
            // Refills at barrierRecoverRate per second, capped at barrierPowerMax.
            uIManager.barrierPower += Time.deltaTime*barrierRecoverRate;
            if(uIManager.barrierPower > uIManager.barrierPowerMax){
                uIManager.barrierPower = uIManager.barrierPowerMax;
            }
            uIManager.setBarrier();
            yield return null;
        }
        
    }
    private IEnumerator countKeyDown(){
        var count = 0f;
        // A hold shorter than barrierLag never raises the barrier. Only the shot on release
        // happens.
        while((Input.GetButton("Jump") || Input.GetButton("Fire1") || Input.GetButton("Fire2") || Input.GetButton("Fire3")) && count < barrierLag){
            count += Time.deltaTime;
            yield return null;
        }
        while((Input.GetButton("Jump") || Input.GetButton("Fire1") || Input.GetButton("Fire2") || Input.GetButton("Fire3")) && uIManager.barrierPower > 0){
            if(!barrierOn){
                barrierOn = true;
                barrier.SetActive(true);
            }
            // Drains one unit per second held. The barrier turns off when power reaches 0 or the
            // button is released.
            uIManager.barrierPower -= Time.deltaTime;
            if(uIManager.barrierPower < 0){
                uIManager.barrierPower = 0;
            }
            uIManager.setBarrier();
            yield return null;
        }
        barrierOn = false;
        barrier.SetActive(false);
    }
}

/*
 * Animates a floating text label: it rises while its speed decays, then fades out and destroys
 * itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShowValue : MonoBehaviour
{
    public float speed;
    public float acc;
    public float colorLifeSpan;
    private float colorDecreaseRate;
    private Text thisText;
    // Start is called before the first frame update
    void Start()
    {
        thisText = GetComponent<Text>();
        // Alpha drops by 1 / colorLifeSpan per second, so a fully opaque label takes colorLifeSpan
        // seconds to fade.
        colorDecreaseRate = 1/colorLifeSpan;
        run();
    }
    private void run(){
        StartCoroutine(textDead());
    }
    private IEnumerator textDead(){
        
        for(int i=0;speed>0;i++){
            //慣性
            speed -= i*acc*Time.deltaTime;
            transform.Translate(new Vector3(0,Mathf.Clamp(speed,0,speed),0));
            yield return null;
        }
        while(thisText.color.a > 0){
            thisText.color  =  new Color(thisText.color.r,
                                thisText.color.g,
                                thisText.color.b,
                                thisText.color.a-colorDecreaseRate*Time.deltaTime);
            yield return null;
        }
        // Alpha is set to exactly 0 because the last step may leave it slightly below zero.
        thisText.color  =  new Color(thisText.color.r,
                                thisText.color.g,
                                thisText.color.b,
                                0);
        Destroy(this.gameObject);
        
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}

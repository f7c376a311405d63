/*
 * Applies a capsule's bonus when the player or a player shot touches it, shows a floating label
 * and removes the capsule.
 */
using UnityEngine;

public class GetItems : MonoBehaviour
{
    private UIManager uIManager;
    public int itemType;
    public float barrierGain;
    // Start is called before the first frame update
    void Start()
    {
        GameObject UI = GameObject.FindWithTag("GameController");
        uIManager = UI.GetComponent<UIManager>();
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if(col.gameObject.CompareTag("Shot")||col.gameObject.CompareTag("Player")){
            string displayText; 
            switch(itemType){
                case 0:
                displayText = "Shot +1";
                // Raises both the available shots and their maximum, so the extra shot can be used
                // at once.
                uIManager.shotNum++;
                uIManager.shotNumMax++;
                uIManager.setShot();
                break;
                case 1:
                uIManager.barrierPower += barrierGain;
                uIManager.barrierPowerMax += barrierGain;
                uIManager.setBarrier();
                // The label shows the gain times ten, so a barrierGain of 0.5 reads as "Barrier
                // +5".
                int displayValue = Mathf.RoundToInt(barrierGain*10);
                displayText = "Barrier +" + displayValue.ToString();
                break;
                default:
                displayText = string.Empty;
                break;
            }
            uIManager.setFloatText(displayText, transform.position);
            Destroy(this.gameObject);
        }
    }
}

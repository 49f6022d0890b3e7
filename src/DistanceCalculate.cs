/*
 * Acts as a checkpoint trigger on the track: when the player or enemy car passes, this
 * checkpoint's fixed fraction is stored on that car's DistanceCovered and shown on the HUD as a
 * progress fill and a moving icon.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class DistanceCalculate : MonoBehaviour {
    /// <summary>
    /// Set per checkpoint, and it feeds both a fill amount and the icon offset, so keep it between
    /// 0 and 1.
    /// </summary>
    public float percentage_complete;
    public Transform playericon, enemyicon;
   
    float Player_startingX = -138;
    float Player_startingY = 11;
    float Enemy_startingX = -138;
    float Enemy_startingY = -11;
    void OnTriggerEnter(Collider other){
        Debug.Log("-==========================");
        Debug.Log("-==========================" + other.name);
        if (other.gameObject.CompareTag("Player")){
            Debug.Log("other.gameObject.CompareTag(\"Player\")    =    " + other.gameObject.name);
            // The touching collider must sit two levels below the object that holds
            // DistanceCovered; otherwise GetComponent returns null and this line throws.
            other.transform.parent.parent.GetComponent<DistanceCovered>().Player_distance = percentage_complete;
            Gameplay_Script_Handler.gsh.player_DistanceFiller.fillAmount = percentage_complete;
            
            // The icon x runs from -138 at 0 to 152 at 1 across 290 units, so 0.5 gives 7. The
            // player row is at y 11 and the enemy row at y -11.
            playericon.localPosition = new Vector3(Player_startingX + percentage_complete*290, Player_startingY, 0);
        }
        if (other.gameObject.CompareTag("Enemy")){
            Debug.Log("other.gameObject.CompareTag(\"Enemy\")    =    " + other.gameObject.name);
            other.transform.parent.parent.GetComponent<DistanceCovered>().Enemy_distance = percentage_complete;
            Gameplay_Script_Handler.gsh.enemy_DistanceFiller.fillAmount = percentage_complete;
            enemyicon.localPosition = new Vector3(Enemy_startingX + percentage_complete*290, Enemy_startingY, 0);
        }
    }
}

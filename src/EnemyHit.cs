/*
 * In mode 0, each collision with a Player-tagged object shrinks a health bar along its local z
 * axis by enemy_damageRate. Once the bar is used up, the level-complete dialog opens two seconds
 * later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyHit : MonoBehaviour {
   public float enemy_damageRate;
    public GameObject health;
    float zScele;
    bool levelCompleting;
    void OnCollisionEnter(Collision col)
    {
        Debug.Log(col.gameObject.tag + " == col.gameObject.tag");
        Debug.Log(col.gameObject.name + " == col.gameObject.name");
        if (col.gameObject.CompareTag("Player"))
        {
            Debug.Log("ABC is in player");
            if (PlayerPrefs.GetInt(GameConstant.ModePref) == 0)
            {
                Debug.Log("ABC is in mode pref check");
                // For example, starting at 1 with a rate of 0.25, the fourth hit brings z to 0 and
                // starts completion. Later hits lower it further but start nothing new.
                zScele = health.transform.localScale.z;
                zScele -= enemy_damageRate;
                health.transform.localScale = new Vector3(health.transform.localScale.x, health.transform.localScale.y, zScele);
                // Only the first hit at or below zero starts the delayed completion.
                if (zScele <= 0f && !levelCompleting)
                {
                    levelCompleting = true;
                    StartCoroutine(DelayLevelComplete());
                }
            }
        }
    }

    IEnumerator DelayLevelComplete()
    {
        // WaitForSeconds counts scaled time, so a changed Time.timeScale stretches this delay.
        yield return new WaitForSeconds(2f);
        Gameplay_Script_Handler.gsh.level_complete_dailoug();
    }

}

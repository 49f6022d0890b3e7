/*
 * Decides the race result when cars cross the finish trigger. In mode 0, an enemy crossing first
 * sets beat_player, so a later player crossing fails the level; otherwise the player gets the
 * slow-motion finish and the completion dialog. In any other mode, whoever crosses first sets
 * rank_first, and the player always gets the finish sequence. The static once flag is shared by
 * all instances, so only the first qualifying crossing counts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FinishLineScript : MonoBehaviour
{
    public GameObject fireworks;
    public GameObject slowcamera;
    public GameObject rcccamera;

    public static bool once;
    int animationNumber;
    public static FinishLineScript instance = null;
    public void start()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (PlayerPrefs.GetInt(GameConstant.ModePref) == 0)
        {
            if (other.gameObject.CompareTag("Player"))
            {
                if (!Gameplay_Script_Handler.gsh.beat_player)
                {
                    StartCoroutine(LevelCompleteDelay());
                }
                else if (Gameplay_Script_Handler.gsh.beat_player)
                {
                    Gameplay_Script_Handler.gsh.secondposToFail = true;
                    StartCoroutine(LevelFailDelay());
                }
            }
            // Only the enemy sets once in mode 0, so repeated player crossings are each handled
            // again.
            if (other.gameObject.CompareTag("Enemy") && !once)
            {
                Gameplay_Script_Handler.gsh.beat_player = true;
                once = true;
                StartCoroutine(StopEnemyCar(other.gameObject));
            }
        }
        else
        {
            if (other.gameObject.CompareTag("Player"))
            {
                if (!once)
                {
                    Gameplay_Script_Handler.gsh.rank_first = true;
                    once = true;
                }
                StartCoroutine(LevelCompleteDelay());
            }
            if (other.gameObject.CompareTag("Enemy") && !once)
            {
                Gameplay_Script_Handler.gsh.rank_first = false;
                once = true;
                StartCoroutine(StopEnemyCar(other.gameObject));
            }
        }
    }

    /// <summary>
    /// The enemy keeps moving for 1.2 s of scaled time. Then its Rigidbody, found on the object or
    /// a parent, is made kinematic, which stops it.
    /// </summary>
    IEnumerator StopEnemyCar(GameObject other)
    {
        yield return new WaitForSeconds(1.2f);
        other.GetComponentInParent<Rigidbody>().isKinematic = true;
    }

    /// <summary>
    /// Controls go off and the camera turns cinematic. Time then runs at half speed, with
    /// fixedDeltaTime scaled to match (0.02 becomes 0.01). Waits use scaled time, so the 0.7 s and
    /// 0.5 s steps last about 1.4 s and 1 s of real time. Time is then reset to the fixed values 1
    /// and 0.02, not to its earlier values, and after 6 s the dialog is picked by reading the mode
    /// again.
    /// </summary>
    IEnumerator LevelCompleteDelay()
    {
        Gameplay_Script_Handler.gsh.RccControlsDeActive();
        rcccamera.GetComponent<RCC_Camera>().ChangeCamera(RCC_Camera.CameraMode.CINEMATIC);
        yield return new WaitForSeconds(0.1f);
        Time.timeScale = 0.5F;
        Time.fixedDeltaTime *= Time.timeScale;
        yield return new WaitForSeconds(0.7f);
        Gameplay_Script_Handler.gsh.Player.GetComponent<Rigidbody>().isKinematic = true;
        yield return new WaitForSeconds(0.5f);
        Time.timeScale = 1f;
        Time.fixedDeltaTime = 0.02f;

        yield return new WaitForSeconds(6f);
        if (PlayerPrefs.GetInt(GameConstant.ModePref) == 0)
        {
            Gameplay_Script_Handler.gsh.level_complete_dailoug();
        }
        else
        {
            Gameplay_Script_Handler.gsh.level_complete_dailoug_Multiple();
        }
    }

    IEnumerator LevelFailDelay()
    {
        yield return new WaitForSeconds(1f);
        Gameplay_Script_Handler.gsh.level_fail_dailoug();
    }
}

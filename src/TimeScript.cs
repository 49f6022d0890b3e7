/*
 * Counts a level timer down once per second and fails the level at zero. OnEnable starts two
 * coroutines that each restart themselves: TimeCounter lowers TimerVal and redraws the text, and
 * delayedLevelFail checks for zero every half second, then either fails the level or offers a
 * rewarded video.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class TimeScript : MonoBehaviour
{
	private float minutes, seconds, temp;
	public Text TimerText;
	public float TimerVal;
	public bool mm_ss, Stop, initalized;

	float val = 1f;
	void Start()
	{
        

		val = 1f / TimerVal;
		TimerText.text = TimerVal.ToString();
	}

    void OnEnable()
	{
		StartCoroutine(TimeCounter());
		StartCoroutine(delayedLevelFail());
	}

	IEnumerator TimerStart()
	{
		yield return new WaitForSeconds(3f);
		StartCoroutine(TimeCounter());
	}


	IEnumerator TimeCounter()
	{
		yield return new WaitForSeconds(1f);

		if (!Stop) {
			TimerVal = TimerVal - 1f;
		}
		
		// With mm_ss set, 125 shows as "02:05": floor(125 / 60) is 2 and 125 % 60 is 5.
		if (mm_ss)
		{
			minutes = Mathf.Floor(TimerVal / 60);
			seconds = TimerVal % 60;

			if (!Stop) {
				TimerText.text = string.Format("{0:00}:{1:00}", minutes, seconds);
			}
			
		}
		else {
			if (!Stop) {
				TimerText.text = TimerVal.ToString();
			}
		} 
	
       
        // The text turns red from 19 down and is not set back to another colour here.
        if (TimerVal < 20)
        {
			TimerText.color = Color.red;
        }


		StartCoroutine(TimeCounter());
	}

	/// <summary>
	/// The zero test matches only because TimerVal falls in steps of 1 from a whole number.
	/// </summary>
	IEnumerator delayedLevelFail()
    {
		yield return new WaitForSeconds(0.5f);
		// Time over is handled once: Stop freezes the count at zero until something starts it again.
		if (TimerVal == 0 && !Stop)
		{
			Stop = true;
			Gameplay_Script_Handler.gsh.timeoverToFail = true;
				WatchVideoActive();
			
		}
		StartCoroutine(delayedLevelFail());
	}

	/// <summary>
	/// If the rewarded video flag is already set, the level fails at once; otherwise controls are
	/// turned off, the video dialogue is shown and the player's body is frozen as kinematic.
	/// </summary>
	void WatchVideoActive()
    {

        if (Gameplay_Script_Handler.gsh.isRewardedVideo_timeover)
        {
				Gameplay_Script_Handler.gsh.timeoverToFail = true;
			Gameplay_Script_Handler.gsh.level_fail_dailoug();
			  
		}
        else
        {
            Gameplay_Script_Handler.gsh.RccControlsDeActive();
            Gameplay_Script_Handler.gsh.RewardedVideoDialogue_timeover.SetActive(true);
            Gameplay_Script_Handler.gsh.Player.GetComponent<Rigidbody>().isKinematic = true;
        }
    }
}

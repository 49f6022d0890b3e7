/*
 * Drives truck load animations through Animator bools. On the player's truck, found by a car
 * controller in a parent, Start sets a starting load pose for levels 3, 8 and 10. On a fill point,
 * the player entering the trigger runs a timed sequence that ends at the level named by the first
 * flag set, checked in the order top, mid, bottom.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TruckAnimationHandler : MonoBehaviour
{

    public Animator truckAnimationController;

    public bool zero, fillBottom, fillMid, fillTop;


    // Start is called before the first frame update
    void Start()
    {
        truckAnimationController = GetComponent<Animator>();
        // Levels other than 3, 8 and 10 get no starting pose.
        if (GetComponentInParent<RCC_CarControllerV3>()) {
            if (Gameplay_Script_Handler.gsh.selectedLevel_Prefs == 3)
            {
                truckAnimationController.SetBool("topPos", true);
            }
            else if (Gameplay_Script_Handler.gsh.selectedLevel_Prefs == 8)
            {
                truckAnimationController.SetBool("midPos", true);
            }
            else if (Gameplay_Script_Handler.gsh.selectedLevel_Prefs == 10)
            {
                truckAnimationController.SetBool("bottomPos", true);
            }
        }

    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player")) {
            // One sequence starts per entry; if no flag is set, nothing happens.
            if (fillTop) {
                StartCoroutine(fillTopFunction());
            }else if (fillMid) {
                StartCoroutine(fillMidFunction());
            }else if(fillBottom){
                StartCoroutine(fillBottomFunction());
            }
        }
    }

    IEnumerator fillMidFunction()
    {
        truckAnimationController.SetBool("FillTop", true);
        yield return new WaitForSeconds(2);
        truckAnimationController.SetBool("FillTop", false);
        truckAnimationController.SetBool("FillMid", fillMid);
    }

    /// <summary>
    /// Steps through each level in turn: FillTop for 2 s, FillMid for 5.5 s, then FillBottom stays
    /// on from 7.5 s after entry.
    /// </summary>
    IEnumerator fillBottomFunction()
    {
        truckAnimationController.SetBool("FillTop", true);
        yield return new WaitForSeconds(2);
        truckAnimationController.SetBool("FillTop", false);
        truckAnimationController.SetBool("FillMid", true);
        yield return new WaitForSeconds(5.5f);
        truckAnimationController.SetBool("FillMid", false);
        truckAnimationController.SetBool("FillBottom", fillBottom);
    }

    IEnumerator fillTopFunction()
    {
        truckAnimationController.SetBool("FillTop", fillTop);
        yield return new WaitForSeconds(0);
   
    }
}

/*
 * Pulls the chase camera closer and higher while the player is inside the trigger, setting
 * distance 3 and height 2 on entry and 3.2 and 1.4 on exit.
 */
using UnityEngine;

public class TurnCameras : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            // The RCC_Camera is read from the root of rccCamera's transform.
            Gameplay_Script_Handler.gsh.rccCamera.transform.root.GetComponent<RCC_Camera>().TPSDistance = 3f;
            Gameplay_Script_Handler.gsh.rccCamera.transform.root.GetComponent<RCC_Camera>().TPSHeight = 2f;
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            Gameplay_Script_Handler.gsh.rccCamera.transform.root.GetComponent<RCC_Camera>().TPSDistance = 3.2f;
            Gameplay_Script_Handler.gsh.rccCamera.transform.root.GetComponent<RCC_Camera>().TPSHeight = 1.4f;
        }
    }
}

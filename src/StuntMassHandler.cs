/*
 * Makes a trigger zone a slow-motion stunt section. While the Player-tagged car is inside, its
 * Rigidbody mass drops from 1500 to 800, the chase camera sits at half its distance and height,
 * and game time runs at 0.4 speed.
 */
using UnityEngine;

public class StuntMassHandler : MonoBehaviour
{

    public GameObject CarCamera;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnTriggerEnter(Collider other)
    {

        Debug.Log("Other = " + other);

        if (other.gameObject.CompareTag("Player"))
        {

        

            // The Rigidbody sits two levels above the tagged collider.
            other.transform.parent.parent.gameObject.GetComponent<Rigidbody>().mass = 800f;
            CarCamera.GetComponent<RCC_Camera>().TPSDistance = 1.6f;
            CarCamera.GetComponent<RCC_Camera>().TPSHeight = 0.7f;
            Time.timeScale = 0.4f;
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            // Exit writes fixed values, not the values that were in place before entry.
            other.transform.parent.parent.gameObject.GetComponent<Rigidbody>().mass = 1500f;
            CarCamera.GetComponent<RCC_Camera>().TPSDistance = 3.2f;
            CarCamera.GetComponent<RCC_Camera>().TPSHeight = 1.4f;
            Time.timeScale = 1f;
        }
    }
}

using UnityEngine;

public class TankBeltHandler : MonoBehaviour
{

    public Material tankBeltMaterial;

    RCC_CarControllerV3 player;

    // Start is called before the first frame update
    void Start()
    {
        player = GetComponent<RCC_CarControllerV3>();
    }

    // Update is called once per frame
    void Update()
    {

        // The offset equals the current speed and is not accumulated; below 0.5 it stays put.
        if (player.speed > 0.5)
        {
            tankBeltMaterial.mainTextureOffset = new Vector2(player.speed, 0);
        }
        
    }


}

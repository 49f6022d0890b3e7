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

        // The offset moves on by the current speed each second; below 0.5 it stays put.
        if (player.speed > 0.5)
        {
            tankBeltMaterial.mainTextureOffset = new Vector2(tankBeltMaterial.mainTextureOffset.x + player.speed * Time.deltaTime, 0);
        }
        
    }


}

// Stand-in for the car-physics asset's camera and car controller: no physics and no camera work,
// only the state that the game's scripts set and read. The host sets speed in place of physics.
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
    public enum CameraMode
    {
        TPS,
        CINEMATIC
    }

    public CameraMode cameraMode = CameraMode.TPS;
    public GameObject playerCar;
    // The distance and height that the game's camera zones restore on leaving.
    public float TPSDistance = 3.2f, TPSHeight = 1.4f;

    public void ChangeCamera(CameraMode mode)
    {
        cameraMode = mode;
    }

    public void SetPlayerCar(GameObject player)
    {
        playerCar = player;
    }
}

public class RCC_CarControllerV3 : MonoBehaviour
{
    public float speed;
    public bool useDamage = true, canControl = true;
}

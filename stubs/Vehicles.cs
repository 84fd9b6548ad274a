// Stand-in for the car controller and helicopter controller packs (outside code that is not served
// here): engine on/off, and cameras that follow their car or target.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool canControl;
    public bool engineRunning;
    public void KillOrStartEngine() => engineRunning = !engineRunning;
}

public class RCCCarCamera : MonoBehaviour
{
    public Transform playerCar;
    public Vector3 offset = new Vector3(0, 3, -8);

    void LateUpdate()
    {
        if (!playerCar) return;
        transform.position = playerCar.position + playerCar.rotation * offset;
        transform.LookAt(playerCar);
    }
}

public class FollowTargetCamera : MonoBehaviour
{
    public Transform Target;
    public Vector3 offset = new Vector3(0, 5, -10);

    void LateUpdate()
    {
        if (!Target) return;
        transform.position = Target.position + offset;
        transform.LookAt(Target);
    }
}

public class GameUI : MonoBehaviour
{
    public static int flyID;
}

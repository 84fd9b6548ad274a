// Stand-in for the traffic AI pack (outside code that is not served here): its manager, vehicle
// status and driving parts, with the members the game's scripts use.
using UnityEngine;

public enum VehicleStatus { Player, AI }

public class AIContoller : MonoBehaviour
{
    public static AIContoller manager;
    public GameObject playerCamera;
    public int currentHumans;
    void Awake() { manager = this; }
}

public class AIVehicle : MonoBehaviour
{
    public VehicleStatus vehicleStatus = VehicleStatus.AI;
}

public class VehicleControl : MonoBehaviour { }
public class CarComponents : MonoBehaviour { }

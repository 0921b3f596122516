// Stand-in for the vehicle kit (VehicleControl, VehicleCamera, BikeComponents, AIVehicle): the
// fields and switches the game's scripts use. Driving physics and AI traffic are not rebuilt; the
// host's drive / walk commands seat the player in a car or on a bike and take him out.
using UnityEngine;

public class VehicleControl : MonoBehaviour
{
    public float speed;
}

public class VehicleCamera : MonoBehaviour { }

public class BikeComponents : MonoBehaviour
{
    /// <summary>The rider on the bike, or null once thrown off.</summary>
    public GameObject driver;
}

public class AIVehicle : MonoBehaviour { }

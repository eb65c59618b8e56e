// Stands in for the car controller package, which can't be had here: only the members that
// src/ uses. The example sets the car's speed in place of vehicle physics.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    // km/h
    public float speed;
}

public class RCC_CameraConfig : MonoBehaviour
{
}

/// <summary>
/// The package's settings: one object from the start, under either name.
/// </summary>
public class RCC_Settings
{
    public static RCC_Settings instance = new RCC_Settings();
    public static RCC_Settings Instance => instance;

    public bool useAccelerometerForSteering;
    public bool useSteeringWheelForSteering;
}

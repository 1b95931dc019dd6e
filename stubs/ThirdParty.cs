// Stand-ins for the third-party character and joystick scripts, which the game only switches on and off.
using System;
using UnityEngine;

public class ThirdPersonController : MonoBehaviour { }
public class ThirdPersonCamera : MonoBehaviour { }

public class UltimateJoystickJAVA : MonoBehaviour
{
    public void resetAllSettings() => Console.WriteLine("joystick reset");
}

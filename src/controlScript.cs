using UnityEngine;
using System;

/// <summary>
/// The tractor's own script: its front wheels and its mirrors.
/// </summary>
[System.Serializable]
public class controlScript : MonoBehaviour
{
    public WheelCollider FrontLeftWheel;
    public WheelCollider FrontRightWheel;
    public Transform mirrors;
    public Transform mirrorsT;
}

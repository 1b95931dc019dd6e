/*
 * Static flags keep sign-in and music-mute state across scene loads in one run.
 */
using UnityEngine;
using System;
using GooglePlayGames;

[System.Serializable]
public class GameVars : MonoBehaviour
{
    public static bool isLoggedIn;
    public static int timesFailed;
    public static bool disableMusic;
    public static bool isTrailerAttached;
}

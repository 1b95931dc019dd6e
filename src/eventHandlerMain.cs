/*
 * Drives the main menu: it applies and toggles the music mute held in GameVars, gates ad and
 * Google Play Games setup behind a privacy-policy acceptance stored in PlayerPrefs, and signs the
 * user in before showing leaderboards or achievements. Sign-in results are kept both in
 * GameVars.isLoggedIn for the session and in the socialSignIn preference across launches.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using ChartboostSDK;
using UnityEngine.Advertisements;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

[System.Serializable]
public class eventHandlerMain : MonoBehaviour
{
    public GameObject mainHolder;
    public GameObject textHolder;
    private Image musicBtn;
    private Sprite musicOnBtn;
    public Sprite musicOffBtn;

    void Awake()
    {
        musicBtn = GameObject.Find("btn_music").GetComponent<Image>();
        // The button's starting sprite is kept as the music-on image so musicBtnClick can restore
        // it.
        musicOnBtn = musicBtn.sprite;
        AudioListener.pause = false;

        // GameVars.disableMusic is static, so a mute chosen earlier is reapplied each time this
        // menu loads.
        if (GameVars.disableMusic)
        {
            GetComponent<AudioSource>().mute = true;
            musicBtn.sprite = musicOffBtn;
        }
        else
        {
            GetComponent<AudioSource>().mute = false;
        }
    }

    void Start()
    {
        // GetInt returns 0 for an unset key, so the policy text stays until acceptPolicy stores 1.
        if (PlayerPrefs.GetInt("acceptPolicy") == 1)
        {
            textHolder.SetActive(false);
            Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
            Chartboost.showInterstitial(CBLocation.MainMenu);
            PlayGamesPlatform.Activate();
        }
    }


    public void leaderBoardBtn()
    {
        // When not signed in, the press only starts authentication; the leaderboard opens on a
        // later press after success.
        if (!GameVars.isLoggedIn)
        {
            Social.localUser.Authenticate(OnAuthCB);
        }
        else
        {
            Social.ShowLeaderboardUI();
        }
    }

    public void achievementsBtn()
    {
        if (!GameVars.isLoggedIn)
        {
            Social.localUser.Authenticate(OnAuthCB);
        }
        else
        {
            Social.ShowAchievementsUI();
        }
    }

    public void acceptPolicy()
    {
        PlayerPrefs.SetInt("acceptPolicy", 1);
        textHolder.SetActive(false);

        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
        Chartboost.showInterstitial(CBLocation.MainMenu);
        PlayGamesPlatform.Activate();
        // socialSignIn is 0 when unset or after a successful sign-in, and 1 after a failed one, so
        // a single failure stops this automatic attempt.
        if (PlayerPrefs.GetInt("socialSignIn") == 0)
        {
            Social.localUser.Authenticate(OnAutoFirstTime);
        }
    }

    public void leanMorePolicy()
    {
        Application.OpenURL("http://www.studio.example/privacy-policy.html");
    }

    public void social1Btn()
    {
        Application.OpenURL("https://www.facebook.com/ExampleStudio");
    }

    public void social2Btn()
    {
        Application.OpenURL("https://www.twitter.com/ExampleStudio");
    }

    public void startGameBtn()
    {
        // levelEventHandler plays levelSelectAnimationBack to return from level select.
        mainHolder.animation.Play("levelSelectAnimation");

    }

    public void rateGameBtn()
    {
        Application.OpenURL(@"market://details?id=" + "com.examplestudio.farming3dhaytrans");
    }

    public void musicBtnClick()
    {
        if (!GameVars.disableMusic)
        {
            GetComponent<AudioSource>().mute = true;
            musicBtn.sprite = musicOffBtn;
            GameVars.disableMusic = true;
        }
        else
        {
            GetComponent<AudioSource>().mute = false;
            musicBtn.sprite = musicOnBtn;
            GameVars.disableMusic = false;
        }

    }

    public void OnAuthCB(bool result)
    {
        if (result)
        {
            GameVars.isLoggedIn = true;
            PlayerPrefs.SetInt("socialSignIn", 0);
        }
        else
        {
            GameVars.isLoggedIn = false;
            PlayerPrefs.SetInt("socialSignIn", 1);
        }
    }

    /// <summary>
    /// Unlike OnAuthCB, a failure here leaves GameVars.isLoggedIn unchanged.
    /// </summary>
    public void OnAutoFirstTime(bool result)
    {

        if (result)
        {
            GameVars.isLoggedIn = true;
            PlayerPrefs.SetInt("socialSignIn", 0);
        }
        else
        {
            PlayerPrefs.SetInt("socialSignIn", 1);
        }
    }
}

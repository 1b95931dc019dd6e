/*
 * xUnit tests that build the menu or the tractor level through Scenes, call the scripts' methods
 * or tap their buttons, and check scene state, PlayerPrefs and the console text that the stubs
 * print. The constructor resets the saved prefs, the GameVars flags and the sign-in answer, and it
 * points Console at a fresh writer, so each test starts from the same state. Said hands back what
 * was printed since the last call and then empties the writer. Parallel runs are turned off
 * because the scene, PlayerPrefs, Console and GameVars are all static and shared.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    const string Services = "Unity Ads: started for YOUR_UNITY_ADS_GAME_ID\nChartboost: interstitial at MainMenu\nPlay Games: activated\n";
    const string Refused = "Social: sign-in refused\n";
    readonly StringWriter output = new();

    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        GameVars.isLoggedIn = GameVars.disableMusic = false;
        Social.localUser.answer = false;
        // Console output goes to this per-test writer, so what the stubs print can be compared as
        // exact text.
        Console.SetOut(output);
    }

    static GameObject Find(string name) => GameObject.Find(name);

    string Said()
    {
        var said = output.ToString();
        output.GetStringBuilder().Clear();
        return said;
    }

    [Fact]
    public void MusicOffIsRememberedByTheMenuAndOnAgainPutsTheFirstSpriteBack()
    {
        // The first menu's click mutes the music; the second Menu call rebuilds the scene, so the
        // mute and the off sprite can only come from what the first one saved.
        Scenes.Menu().musicBtnClick();
        var main = Scenes.Menu();
        var music = Find("menu").GetComponent<AudioSource>();
        var image = Find("btn_music").GetComponent<Image>();
        Assert.True(music.mute);
        Assert.Equal("musicOff", image.sprite.name);
        main.musicBtnClick();
        Assert.False(music.mute);
        Assert.Equal("musicOn", image.sprite.name);
    }

    [Fact]
    public void AcceptingThePolicyStartsTheServicesAndSignsInOnlyThen()
    {
        var main = Scenes.Menu();
        Assert.NotNull(Find("textHolder"));
        Social.localUser.answer = true;
        main.acceptPolicy();
        Assert.Null(Find("textHolder"));
        Assert.True(GameVars.isLoggedIn);
        // Accepting the policy prints the three service lines first and the sign-in result last.
        Assert.Equal(Services + "Social: sign-in accepted\n", Said());
        // On the next menu the policy text is already gone and the services start again, but no
        // sign-in is attempted.
        Scenes.Menu();
        Assert.Null(Find("textHolder"));
        Assert.Equal(Services, Said());
    }

    [Fact]
    public void SignedOutButtonsSignInAndSignedInButtonsShowTheBoards()
    {
        // The saved flag is 1 before the button is pressed and 0 after its sign-in succeeds; once
        // signed in, the buttons show the boards instead of signing in.
        PlayerPrefs.SetInt("socialSignIn", 1);
        var main = Scenes.Menu();
        Social.localUser.answer = true;
        main.achievementsBtn();
        Assert.Equal(0, PlayerPrefs.GetInt("socialSignIn"));
        main.leaderBoardBtn();
        main.achievementsBtn();
        Assert.Equal("Social: sign-in accepted\nSocial: leaderboard shown\nSocial: achievements shown\n", Said());
    }

    [Fact]
    public void AFailedSignInStopsTheAutomaticOneWhoseFailureKeepsTheLogin()
    {
        var main = Scenes.Menu();
        main.leaderBoardBtn();
        main.acceptPolicy();
        // After the leaderboard button's refused sign-in, accepting the policy starts the services
        // without another sign-in line.
        Assert.Equal(Refused + Services, Said());
        Social.localUser.answer = true;
        main.leaderBoardBtn();
        Social.localUser.answer = false;
        main.acceptPolicy();
        Assert.EndsWith(Refused, Said());
        Assert.True(GameVars.isLoggedIn);
        Assert.Equal(1, PlayerPrefs.GetInt("socialSignIn"));
    }

    [Fact]
    public void LinksOpenTheirAddresses()
    {
        var main = Scenes.Menu();
        // Each link button goes through Application.OpenURL, which in this stub prints "open" and
        // the address.
        main.leanMorePolicy();
        main.social1Btn();
        main.social2Btn();
        main.rateGameBtn();
        Assert.Equal("open http://www.studio.example/privacy-policy.html\nopen https://www.facebook.com/ExampleStudio\n"
            + "open https://www.twitter.com/ExampleStudio\nopen market://details?id=com.examplestudio.farming3dhaytrans\n", Said());
    }

    [Fact]
    public void SavedLevelsUnlockAndALevelLoadsOnceTheLoadingClipHasPlayed()
    {
        PlayerPrefs.SetInt("level2", 1);
        // Engine.Pass multiplies its seconds by Time.timeScale, so while it stays 0 no coroutine
        // wait would ever end.
        Time.timeScale = 0;
        var main = Scenes.Menu();
        // The saved level2 key gives that button its unlocked sprite, while level3, with no saved
        // key, stays untappable.
        Assert.Equal("level2_unlocked", Find("level2").GetComponent<Image>().sprite.name);
        Assert.False(Find("level3").GetComponent<Button>().interactable);
        main.startGameBtn();
        main.GetComponent<levelEventHandler>().levelSelectBackBtn();
        Find("level2").GetComponent<Button>().Click();
        // The 1.5 seconds here and the 0.5 below add up to the 2-second length of the loading clip
        // built in Scenes.Menu; the scene loads only after the second wait.
        Engine.Pass(1.5f);
        Assert.Equal("mainHolder plays levelSelectAnimation\nmainHolder plays levelSelectAnimationBack\n"
            + "mainHolder plays loadingScreenUpAnimation\n", Said());
        Engine.Pass(0.5f);
        Assert.Equal("load scene level2\n", Said());
        Assert.NotNull(Find("player"));
    }

    [Fact]
    public void EachTapGetsTheFarmerIntoOrOutOfTheTractor()
    {
        var handler = Scenes.Level();
        // The haystack's collider is untagged, so entering it leaves the enter button hidden.
        handler.OnTriggerEnter(Find("haystack").GetComponent<Collider>());
        Assert.Null(Find("btn_enter_vehicle"));
        var trigger = Find("tractorTrigger").GetComponent<Collider>();
        handler.OnTriggerEnter(trigger);
        var button = Find("btn_enter_vehicle").GetComponent<Button>();
        var control = handler.controlHandler;
        // Odd taps put the farmer into the tractor and even taps take him out; only getting out
        // prints the joystick reset.
        for (int tap = 1; tap <= 4; tap++)
        {
            button.Click();
            bool driving = tap % 2 == 1;
            Assert.Equal(driving ? "" : "joystick reset\n", Said());
            foreach (var name in "tractorMainCam steering tractorControls tractorFarmer".Split())
                Assert.Equal(driving, Find(name) != null);
            foreach (var name in "joystick characterCam characterMesh".Split())
                Assert.Equal(!driving, Find(name) != null);
            // SkipLast(1) leaves out characterHandler, the last Behaviour added to the player, so
            // only the controller, the camera and the CharacterController are checked.
            Assert.All(Find("player").parts.OfType<Behaviour>().SkipLast(1), b => Assert.Equal(!driving, b.enabled));
            // While driving the wheel brakes are 0; after getting out they return to 50.
            Assert.All(new[] { control.FrontLeftWheel, control.FrontRightWheel }, w => Assert.Equal(driving ? 0 : 50, w.brakeTorque));
        }
        // After the fourth tap the player stands at the exit point set in Scenes.Level.
        Assert.Equal(new Vector3(4, 0, 2), Find("player").transform.position);
        // Find returns null for inactive objects, so this holds only if both mirror objects are
        // hidden.
        Assert.Null(Find("mirrors") ?? Find("mirrorsT"));
        handler.OnTriggerExit(trigger);
        Assert.Null(Find("btn_enter_vehicle"));
    }
}

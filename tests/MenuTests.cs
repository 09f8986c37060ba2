using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void MenuOpensWithTheHighScoreSignedInLoggedAndAnAdLoaded()
    {
        // The pref is set before Open so the menu reads it while starting, and the label shows the
        // figure as is.
        PlayerPrefs.SetInt("HighScore", 120);
        Open();
        Assert.Equal("120", Text("MainPanel", "HighScore"));
        Assert.Equal(1, PlayerPrefs.GetInt("UserAuth"));
        Assert.Contains("[analytics] screen Main Menu", output.ToString());
        Assert.True(AdmobAd.Instance().loaded);
    }

    [Fact]
    public void PlayShowsLoadingAndLoadsScene1()
    {
        Open();
        Run("click Start_GamePlay_Fnc");
        // Clicking Play hides the high score and shows Loading at once, but the scene change only
        // shows after the next frame.
        Assert.False(Find("HighScore").GetComponent<Text>().enabled);
        Assert.True(Shown("Loading"));
        Frame();
        Assert.Equal("Scene1", Engine.level);
        Assert.True(Shown("Bike"));
    }

    [Fact]
    public void SettingsShowTheTogglesAsPrefsSayAndHideThem()
    {
        Open();
        // The pref is set after the menu is open but before the settings click, so the toggles
        // must read it when the panel opens, not at start.
        PlayerPrefs.SetInt("BGMusic", 0);
        Run("click Setting_Fnc");
        Assert.True(Shown("MusicOFF") && !Shown("MusicON") && Shown("SoundON") && !Shown("SoundOFF") && Shown("Instructions"));
        // A second click on the same button hides the panel again.
        Run("click Setting_Fnc");
        Assert.DoesNotContain(new[] { "MusicON", "MusicOFF", "SoundON", "SoundOFF", "Instructions" }, Shown);
    }

    [Fact]
    public void MusicTurnsOffAndOn()
    {
        Open();
        // Each click flips BGMusic and swaps which toggle is shown, with the Music object shown
        // only while the pref is 1.
        Run("click MusicON_Fnc");
        Assert.Equal(0, PlayerPrefs.GetInt("BGMusic"));
        Assert.True(!Shown("Music") && Shown("MusicOFF") && !Shown("MusicON"));
        Run("click MusicOFF_Fnc");
        Assert.Equal(1, PlayerPrefs.GetInt("BGMusic"));
        Assert.True(Shown("Music") && Shown("MusicON") && !Shown("MusicOFF"));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void SoundOffSilencesTheRideAndTheCrash(bool soundOff)
    {
        Open();
        // Clicking ON then OFF leaves sound on from a known state, and the true case clicks ON
        // once more so BtnSound ends at 0.
        Run("click SoundON_Fnc", "click SoundOFF_Fnc");
        if (soundOff) Run("click SoundON_Fnc");
        Assert.Equal(soundOff ? 0 : 1, PlayerPrefs.GetInt("BtnSound"));
        Assert.Equal(soundOff, !Shown("Sound"));
        // After the 7 s until the controls unlock, a full left tilt runs the bike into the road
        // side, so both cases crash.
        Run("click Start_GamePlay_Fnc", "wait 7", "tilt -1", "wait 2");
        Assert.True(collision.collideOnce);
        // These are all the audio sources still playing after the crash: with sound off none may
        // be, and with sound on the bike's must be among them.
        var playing = Engine.objects.SelectMany(o => o.components).OfType<AudioSource>().Where(a => a.isPlaying);
        if (soundOff) Assert.Empty(playing);
        else Assert.Contains(Find("Bike").GetComponent<AudioSource>(), playing);
    }

    [Fact]
    public void InstructionsShowAndGoBackWithAnAd()
    {
        Open();
        Run("click Instruction_Fnc");
        Assert.True(Shown("InstructionPanel") && !Shown("MainPanel"));
        Run("click BackfromInstr_Fnc");
        Assert.True(Shown("MainPanel") && !Shown("InstructionPanel"));
        // Going back shows the interstitial that was loaded when the menu opened.
        Assert.Contains("[admob] interstitial ad shown", output.ToString());
    }

    [Fact]
    public void QuitAsksAndQuits()
    {
        Open();
        Run("click Yes_Fnc");
        Assert.True(Application.quit);
        Open();
        Run("key Escape");
        Assert.True(Shown("QuitPanel") && !Shown("MainPanel"));
        Assert.True(Application.quit); // StartApp showed no exit ad, so Back quits
        Run("click No_Fnc");
        Assert.True(Shown("MainPanel") && !Shown("QuitPanel"));
    }

    [Fact]
    public void RateUsAndMoreGamesOpenTheStore()
    {
        Open();
        Run("click RateUs_Fnc", "click MoreGames");
        Assert.Contains("[app] open https://play.google.com/store/apps/details?id=com.example.bikerider", output.ToString());
        Assert.Contains("[app] open https://play.google.com/store/apps/developer?id=Example+Studio", output.ToString());
    }

    [Fact]
    public void LeaderboardAndAchievementsSignInFirstWhenSignInHadFailed()
    {
        // This is set before Open so the menu's own sign-in fails and UserAuth stays 0.
        PlayGamesPlatform.Instance.signInFails = true;
        Open();
        Assert.Equal(0, PlayerPrefs.GetInt("UserAuth"));
        Run("click LeadBoard_Fnc", "click Achievements_Fnc");
        // While signed out, neither button reaches the leaderboard or achievements screens.
        Assert.DoesNotContain("[play games]", output.ToString());
        PlayGamesPlatform.Instance.signInFails = false;
        // With sign-in allowed again, the leaderboard button signs in first and sets UserAuth to
        // 1, after which both screens are written.
        Run("click LeadBoard_Fnc");
        Assert.Equal(1, PlayerPrefs.GetInt("UserAuth"));
        Run("click Achievements_Fnc");
        Assert.Contains("[play games] leaderboard LEADERBOARD_ID_PLACEHOLDER", output.ToString());
        Assert.Contains("[play games] achievements", output.ToString());
    }
}

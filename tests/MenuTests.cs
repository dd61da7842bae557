/*
 * Checks the level-end, home and level-selection menus by presetting PlayerPrefs, loading the
 * scene and calling its button handlers directly. It then compares the recorded Application
 * requests and the saved prefs. Unlock progress is kept in unlocking_no_pref, the chosen level in
 * Level, and the result of play in LevelEnd and timeUp, which the gameplay tests show the game
 * writing.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
    static LevelCompleteScript EndScreen(int level, int unlocked, string levelEnd = "LevelCompleted")
    {
        PlayerPrefs.SetInt("Level", level);
        PlayerPrefs.SetInt("unlocking_no_pref", unlocked);
        PlayerPrefs.SetString("LevelEnd", levelEnd);
        return Load<LevelCompleteScript>("LevelEnd", "LevelComplete");
    }

    /// <summary>
    /// Rows read level, unlocked, unlocked after: finishing level 3 when 3 is the highest unlocks
    /// 4, level 12 stays at the cap of 12, and replaying level 2 with 3 unlocked leaves 3.
    /// </summary>
    [Theory]
    [InlineData(3, 3, 4)]
    [InlineData(12, 12, 12)]
    [InlineData(2, 3, 3)]
    public void FinishingTheHighestUnlockedLevelUnlocksTheNextUpTo12(int level, int unlocked, int unlockedAfter)
    {
        var screen = EndScreen(level, unlocked);
        Assert.True(screen.CompleteText.activeInHierarchy);
        Assert.True(screen.NextButton.activeInHierarchy);
        Assert.False(screen.overText.activeInHierarchy);
        Assert.Equal(unlockedAfter, PlayerPrefs.GetInt("unlocking_no_pref"));
    }

    [Fact]
    public void GameOverWithTimeUpUnlocksNothing()
    {
        // timeUp 1 is what a timed-out game saves; it must show the times-up text and leave
        // unlocks at 3.
        PlayerPrefs.SetInt("timeUp", 1);
        var screen = EndScreen(3, 3, "GameOver");
        Assert.True(screen.overText.activeInHierarchy);
        Assert.True(screen.TimesUptext.activeInHierarchy);
        Assert.False(screen.CompleteText.activeInHierarchy);
        Assert.False(screen.NextButton.activeInHierarchy);
        Assert.Equal(3, PlayerPrefs.GetInt("unlocking_no_pref"));
    }

    [Fact]
    public void RateDialogShowsUntilRated()
    {
        var screen = EndScreen(1, 1);
        Assert.True(screen.RateDialog.activeInHierarchy);
        Assert.False(screen.dialogue.activeInHierarchy);
        // Declining hides the prompt and opens nothing, but the next end screen asks again; only
        // Yes stops it.
        screen.RateDialogNoButton_NoButton_OnClickListener();
        Assert.False(screen.RateDialog.activeInHierarchy);
        Assert.True(screen.dialogue.activeInHierarchy);
        Assert.Empty(Application.requests);

        screen = EndScreen(1, 1);
        Assert.True(screen.RateDialog.activeInHierarchy);
        screen.RateDialogYesButton_YesButton_OnClickListener();
        Assert.Equal(new[] { "OpenURL market://details?id=com.test.trucks" }, Application.requests);
        Assert.False(screen.RateDialog.activeInHierarchy);
        // A third load after Yes must keep the dialog hidden, so the answer is remembered across
        // loads.
        Assert.False(EndScreen(1, 1).RateDialog.activeInHierarchy);
    }

    [Fact]
    public void HomeRetryAndNextLoadTheirScenes()
    {
        var screen = EndScreen(3, 3);
        screen.homeButton_OnClickListener();
        screen.RefreshButton_OnClickListener();
        screen.NextButton_OnClickListener();
        Assert.Equal(new[] { "LoadLevel Home", "LoadLevel GamePlay", "LoadLevel GamePlay" }, Application.requests);
        // Next from level 3 saves level 4 before loading gameplay.
        Assert.Equal(4, PlayerPrefs.GetInt("Level"));
        Assert.True(screen.loading.activeInHierarchy);
    }

    [Fact]
    public void NextAfterLevel12WrapsToLevel1AndTheLevelSelection()
    {
        // Past the last level, Next saves level 1 and goes to the level selection instead of
        // gameplay, with an interstitial logged.
        EndScreen(12, 12).NextButton_OnClickListener();
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
        Assert.Equal(new[] { "LoadLevel LevelSelection" }, Application.requests);
        Assert.Contains("interstitial", log.ToString());
    }

    [Fact]
    public void PlayShowsLoadingThenAfterAnAdTheLevelSelection()
    {
        var menu = Load<MainMenu>("Home", "Main Camera");
        menu.PlayButton_OnClickListener();
        Assert.True(menu.Loading_Image.activeInHierarchy);
        // The load must come between 0.3 and 0.5 seconds after the press.
        Player.Run(0.3f);
        Assert.Empty(Application.requests);
        Player.Run(0.2f);
        Assert.Equal(new[] { "LoadLevel LevelSelection" }, Application.requests);
        Assert.Contains("interstitial", log.ToString());
    }

    [Fact]
    public void MenuOpensItsLinksAndExitYesQuits()
    {
        var menu = Load<MainMenu>("Home", "Main Camera");
        menu.MoreButton_OnClickListener();
        menu.RateUS();
        menu.PopUpButton();
        menu.FeedbackButton_OnClickListener();
        // Exit No must make no request, so Quit appears only once, from Exit Yes.
        menu.Exit_NoButton_OnClickListener();
        menu.Exit_YesButton_OnClickListener();
        Assert.Equal(new[] {
            "OpenURL market://search?q=pub:Studio",
            "OpenURL market://details?id=com.test.trucks",
            "OpenURL http://studio.example/privacy.html",
            "OpenURL mailto:feedback@studio.example?subject=Construction%20Vehicles%20Feedback",
            "Quit" }, Application.requests);
    }

    [Fact]
    public void LevelSelectionUnlocksLevel1AndStartsOnlyUnlockedLevels()
    {
        // Loading with no saved progress must unlock level 1, with lock images showing for levels
        // 2 to 12.
        var selection = Load<LevelSelection>("LevelSelection", "LevelSelection");
        Assert.Equal(1, PlayerPrefs.GetInt("unlocking_no_pref"));
        Assert.Equal(Enumerable.Range(1, 12).Select(level => level > 1), selection.Lock_Images.Select(l => l.activeInHierarchy));
        // Level 2 is still locked, so its button must do nothing.
        selection.LevelButton_OnClickListener(2);
        Assert.Empty(Application.requests);
        selection.LevelButton_OnClickListener(1);
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
        Assert.True(selection.loading.activeInHierarchy);
        Assert.Equal(new[] { "LoadLevel GamePlay" }, Application.requests);
    }
}

/*
 * Drives the game to its end and checks what the ending screens show and which achievements
 * unlock. Most cases start from LastNight, which sets the end day to 1 and the clock to day 1 hour
 * 0 so that the next sleep ends the game. Health, mood, masks or outings are set before that sleep
 * to steer the outcome. Bad endings come instead from setting health or hunger to 1 and acting,
 * then waiting past a second.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class EndingTests
{
    /// <summary>A new game on difficulty 1 whose end day comes with the next sleep.</summary>
    static void LastNight()
    {
        Play.NewGame(1);
        GameInfo.EndDay = 1;
        GameInfo.Date = new Date(1, 0);
        // Hunger is set to 100 so that it cannot decide the outcome; with hunger 1, the same sleep
        // leads to the starving ending.
        GameInfo.Hunger = 100;
    }

    [Fact]
    public void GoodEndingShowsTheJobAndTitle()
    {
        LastNight();
        string job = GameInfo.Role.name;
        GameInfo.Health = 100;
        GameInfo.Mood = 100;
        Play.Do("Rest", "睡觉");
        Assert.Equal("TextJob: " + job, Play.Line("TextJob"));
        Assert.Equal("TextTitle: 身心健康", Play.Line("TextTitle"));
    }

    [Fact]
    public void EndingTitleIsTheFirstRowThatHoldsTheEndValues()
    {
        LastNight();
        GameInfo.Health = 10;
        GameInfo.Mood = 90;
        Play.Do("Rest", "睡觉");
        // This title is checked after a short wait, unlike the good ending above, which is read at
        // once.
        Play.Run("wait 0.1");
        Assert.Equal("TextTitle: 乐观坚强", Play.Line("TextTitle"));
    }

    [Fact]
    public void AchievementsTrackedInPlayUnlockAtTheEnding()
    {
        LastNight();
        Play.Do("Rest", "睡觉");
        Assert.True(Play.Unlocked(0));
        Assert.True(Play.Unlocked(2));
        Assert.False(Play.Unlocked(10));
        Assert.False(Play.Unlocked(12));
    }

    [Fact]
    public void OutingsDecideTheOutingAchievementsAtTheEnd()
    {
        LastNight();
        GameInfo.Masks = 5;
        Play.Do("Eat", "外出就餐");
        Play.Do("Rest", "睡觉");
        Assert.False(Play.Unlocked(0));
        Assert.False(Play.Unlocked(2));
        Assert.True(Play.Unlocked(10));

        LastNight();
        GameInfo.Masks = 0;
        // With no masks this outing counts as dangerous, and that alone is expected to withhold
        // achievement 10.
        Play.Do("Rest", "户外锻炼");
        Play.Do("Rest", "睡觉");
        Assert.False(Play.Unlocked(10));
    }

    [Fact]
    public void BadEndingShowsHowThePlayerDied()
    {
        Play.NewGame(1);
        GameInfo.Health = 1;
        Play.Do("Rest", "户外锻炼");
        Play.Run("wait 1.1");
        Assert.Equal("Background: [DeadTiredBG]", Play.Line("Background"));
        Assert.StartsWith("Text: 你因为出现疑似症状", Play.Line("Text"));
        Assert.True(Play.Unlocked(12));

        Play.NewGame(1);
        GameInfo.Hunger = 1;
        Play.Do("Rest", "睡觉");
        Play.Run("wait 1.1");
        Assert.Equal("Background: [StarveBG]", Play.Line("Background"));
        Assert.StartsWith("Text: 你因为长时间未进食", Play.Line("Text"));
    }

    [Fact]
    public void ATapAfterTwoSecondsLeavesTheEndingForTheMenu()
    {
        Play.NewGame(1);
        Play.NextMorning();
        Assert.True(File.Exists(GameInfo.SavePath));
        GameInfo.Hunger = 1;
        Play.Do("Rest", "睡觉");
        // The tap inside the first two seconds must not leave the ending; only the tap after the
        // further second returns to the menu and deletes the save.
        Play.Run("wait 1.1", "tap", "wait 1");
        Assert.NotNull(Play.Line("BadEndingManager"));
        Play.Run("wait 1", "tap");
        Assert.False(File.Exists(GameInfo.SavePath));
        Assert.NotNull(Play.Line("Start"));
        Assert.All(new[] { "OptionMenu", "TutorialMenu", "AskWindow", "AdvicePanel" }, panel => Assert.Null(Play.Line(panel)));
    }
}

/*
 * Drives the start scene end to end through the Play helper: every test begins with Play.Start,
 * directly or through Play.NewGame, then feeds text commands such as tap, click and wait to
 * Play.Run. Results are read from the show lines Program.Show returns, where a visible object
 * appears as "Name: [sprite]", or from PlayerPrefs and GameInfo. All tests share this global
 * state, so Play.Start must come first. Without restart it points saving at a fresh temporary
 * folder, while a restart keeps that folder, which the tests about kept choices and saves rely on.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void OpeningShowsAdviceThenProducerThenMenu()
    {
        Play.Start();
        Assert.NotNull(Play.Line("AdvicePanel"));
        Assert.Null(Play.Line("MainMenu"));
        Play.Run("wait 0.5");
        // Half a second in, the mask is partway through its fade, so its alpha must lie between
        // clear and opaque; the 0.1 to 0.9 range leaves slack for timing.
        float alpha = GameObject.Find("MaskPanel").GetComponent<Image>().color.a;
        Assert.InRange(alpha, 0.1f, 0.9f);
        Play.Run("tap");
        Assert.NotNull(Play.Line("ProducerAdvicePanel"));
        Assert.Null(Play.Line("MainMenu"));
        Play.Run("tap");
        Assert.NotNull(Play.Line("Start"));
        Assert.Null(Play.Line("AdvicePanel"));
        Assert.Null(Play.Line("MaskPanel"));

        // This second run uses no taps, so each advice panel must give way on its own within a 4.5
        // second wait.
        Play.Start();
        Play.Run("wait 4.5");
        Assert.NotNull(Play.Line("ProducerAdvicePanel"));
        Play.Run("wait 4.5");
        Assert.NotNull(Play.Line("Start"));
        Assert.Null(Play.Line("AdvicePanel"));
    }

    [Fact]
    public void DifficultyChoiceIsShownAndKeptAcrossARestart()
    {
        Play.Start();
        Play.Run("tap", "tap", "click Option", "wait 1");
        Assert.Equal("Easy: [EasySelectedButton]", Play.Line("Easy"));
        Play.Run("click Hard");
        Assert.Equal("Hard: [HardSelectedButton]", Play.Line("Hard"));
        Assert.Equal("Easy: [EasyNormalButton]", Play.Line("Easy"));
        // Hard is stored as 1 under the Difficulty key, and the restart below still shows the Hard
        // button as selected.
        Assert.Equal(1, PlayerPrefs.GetInt("Difficulty"));

        Play.Start(restart: true);
        Play.Run("tap", "tap", "click Option", "wait 1");
        Assert.Equal("Hard: [HardSelectedButton]", Play.Line("Hard"));
        Play.Run("click Back");
        Assert.Null(Play.Line("OptionMenu"));
    }

    [Fact]
    public void TutorialTurnsSevenPagesThenReturnsToTheMenu()
    {
        Play.Start();
        Play.Run("tap", "tap", "click Tutorial", "wait 1");
        Assert.Equal("TutorialMenu: [Tutorial1]", Play.Line("TutorialMenu"));
        // Pages 2 through 7 each take one tap, and one more tap after page 7 closes the tutorial.
        for (int page = 2; page <= 7; page++)
        {
            Play.Run("tap");
            Assert.Equal("TutorialMenu: [Tutorial" + page + "]", Play.Line("TutorialMenu"));
        }
        Play.Run("tap");
        Assert.Null(Play.Line("TutorialMenu"));
        Assert.NotNull(Play.Line("Start"));
    }

    [Fact]
    public void StaffPanelUnlocksItsAchievement()
    {
        Play.Start();
        Play.Run("tap", "tap", "click Staff");
        // Bit 14 of the Achievement mask is not set by the click itself, only after the staff
        // panel has been up for a second.
        Assert.False(Play.Unlocked(14));
        Play.Run("wait 1");
        Assert.NotNull(Play.Line("StaffText"));
        Assert.True(Play.Unlocked(14));
    }

    [Fact]
    public void AchievementsListEveryRowAndShowTheirDescription()
    {
        Play.Start();
        Play.Run("tap", "tap", "click Staff", "wait 1", "click Back", "click Achievement", "wait 1");
        AchievementInfo[] entries = Object.FindObjectOfType<AchievementManager>().Achievements.Select(a => a.GetComponent<AchievementInfo>()).ToArray();
        // All 15 entries show a state text, and only the staff entry unlocked on the way here
        // reads as done. Exactly one entry carries the achieved sprite.
        Assert.Equal(15, entries.Length);
        Assert.Equal(15, Program.Show().Count(l => l.StartsWith("StateT:")));
        Assert.Equal(new[] { "幕后人员" }, entries.Where(e => e.GetComponentsInChildren<Text>().Any(t => t.text == "已完成")).Select(e => e.Name));
        Assert.Single(Program.Show(), "Achievement(Clone): [AchieveSprite]");

        // Clicking the first entry by its name text opens that entry's description.
        Play.Run("click 足不出户");
        Assert.Equal("DescriptionText: " + entries[0].Description, Play.Line("DescriptionText"));
        Play.Run("click AchievementDescription");
        Assert.Null(Play.Line("AchievementDescription"));
    }

    [Fact]
    public void AClickOutsideAnEntrysPolygonShowsNothing()
    {
        Play.Start();
        Play.Run("tap", "tap", "click Achievement", "wait 1");
        GameObject name = Engine.Visible().First(go => go.name == "NameT");
        // Moving the name text 400 units to the right puts the click point outside the entry's
        // polygon, so no description may open.
        name.transform.localPosition = new Vector3(400, 0, 0);
        Play.Run("click " + name.GetComponent<Text>().text);
        Assert.Null(Play.Line("AchievementDescription"));
    }

    [Fact]
    public void StartFadesOutAndLoadsTheGameAfterASecond()
    {
        Play.Start();
        Play.Run("tap", "tap", "click Start", "wait 1.5");
        Assert.NotNull(Play.Line("MainMenu"));
        // At 1.5 seconds the mask is nearly opaque but the menu is still shown; 0.2 seconds later
        // the game scene has replaced it.
        Assert.True(GameObject.Find("MaskPanel").GetComponent<Image>().color.a > 0.9f);
        Play.Run("wait 0.2");
        Assert.Null(Play.Line("MainMenu"));
        Assert.NotNull(Play.Line("GameManager"));
    }

    [Fact]
    public void WithASaveStartAsksFirst()
    {
        Play.NewGame(1);
        // The restart keeps the folder holding this save, so Start opens the ask window instead of
        // loading the game.
        GameInfo.SaveGame();
        Play.Start(restart: true);
        Play.Run("tap", "tap", "click Start", "wait 1");
        Assert.NotNull(Play.Line("AskWindow"));
        Play.Run("click Close");
        Assert.Null(Play.Line("AskWindow"));
        Play.Run("click Start", "wait 1", "click NewGame", "wait 2");
        Assert.NotNull(Play.Line("GameManager"));
        // Choosing NewGame ignores the save, so the day shows 0.
        Assert.Equal("第0天", Play.TextOf("DayText"));
    }

    [Fact]
    public void ContinueResumesTheSavedDayAndValues()
    {
        Play.NewGame(1);
        Play.NextMorning();
        (int day, string role, int money, int health, int endDay) = (GameInfo.Date.Day, GameInfo.Role.name, GameInfo.Money, GameInfo.Health, GameInfo.EndDay);
        // The restart keeps the data folder, so Continue restores the day, role, money, health and
        // end day that were read after the night's sleep.
        Play.Start(restart: true);
        Play.Run("tap", "tap", "click Start", "wait 1", "click Continue", "wait 3");
        Assert.Equal("第" + day + "天", Play.TextOf("DayText"));
        Assert.Equal("8", Play.TextOf("HourText"));
        Assert.Equal(role, GameObject.Find("RoleButton").GetComponentInChildren<Text>().text);
        Assert.Equal(money + " 元", Play.TextOf("MoneyText"));
        Assert.Equal(health, GameInfo.Health);
        Assert.Equal(endDay, GameInfo.EndDay);
    }
}

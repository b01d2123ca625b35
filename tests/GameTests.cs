/*
 * Plays the game headlessly through Play and Engine and checks the screen against GameInfo. It
 * covers a new game's role and values, asking for and applying an activity, money and food checks,
 * masks and outings, the morning's stock, price and news, and animation and music. Each case
 * starts from Play.NewGame with a difficulty, then sets GameInfo fields directly to force a
 * branch. On difficulty 0 an activity asks for confirmation first, and on difficulty 1 it runs at
 * once. The tests treat a null from Play.Line as the object not being shown.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    [Fact]
    public void NewGameDrawsARoleOfTheDifficultyAndShowsItsValues()
    {
        Play.NewGame(0);
        Role role = GameInfo.Role;
        Assert.Equal(0, role.difficulty);
        Assert.InRange(GameInfo.Health, role.healthMin, role.healthMax);
        Assert.InRange(GameInfo.Money, role.moneyMin, role.moneyMax);
        Assert.Equal("第0天", Play.TextOf("DayText"));
        Assert.Equal("8", Play.TextOf("HourText"));
        Assert.Equal(GameInfo.Money + " 元", Play.TextOf("MoneyText"));
        Assert.Equal(GameInfo.Food + " kg", Play.TextOf("FoodText"));
        Assert.Equal(GameInfo.Masks + " 个", Play.TextOf("MasksText"));
        Assert.Equal("口罩库存: " + GameInfo.MasksStock + "个", Play.TextOf("MaskStockText"));
        Assert.Equal("口罩当前价格: " + GameInfo.GetMasksMoney + " 元", Play.TextOf("MasksMoneyText"));
        Slider health = GameObject.Find("HealthSlider").GetComponentInChildren<Slider>();
        Assert.Equal((GameInfo.Health, 100f), (health.value, health.maxValue));
        Assert.Equal(GameInfo.Mood, GameObject.Find("MoodSlider").GetComponentInChildren<Slider>().value);
        Assert.Equal(GameInfo.Hunger, GameObject.Find("HungerSlider").GetComponentInChildren<Slider>().value);
        Assert.Equal("Text: " + role.name, Play.Line("Text"));
        Assert.Null(Play.Line("RoleText"));
        Play.Run("click RoleButton");
        Assert.Equal("RoleText: " + role.text, Play.Line("RoleText"));
        Play.Run("click Close");
        Assert.Null(Play.Line("RoleText"));
    }

    [Fact]
    public void ActivityIsAskedThenAppliedWithItsPopUp()
    {
        Play.NewGame(0);
        GameInfo.Food = 20;
        GameInfo.Hunger = 50;
        // The Eat list is read from the visible children of Item(Clone) that have non-empty text,
        // and is expected to hold activities 10001 and 10002 in that order.
        Play.Run("wait 2", "click Eat");
        string[] eat = Engine.Visible().Where(go => go.transform.parent && go.transform.parent.name == "Item(Clone)").Select(go => go.GetComponent<Text>().text).Where(t => t != "").ToArray();
        Assert.Equal(new[] { Play.Activity(10001).ToStringEvent(), Play.Activity(10002).ToStringEvent() }, eat);
        Play.Run("click Rest");
        // Switching to Rest must remove the eating entry from everything shown and list sleeping
        // instead.
        Assert.DoesNotContain(Program.Show(), l => l.Contains(eat[0]));
        Assert.Contains(Program.Show(), l => l.Contains("睡觉"));
        Play.Run("click Eat", "click " + eat[0]);
        Assert.Equal("AskText: " + Play.Activity(10001).ToStringWindow(), Play.Line("AskText"));
        // Difficulty 0 asks first, so food is unchanged while the window is open.
        Assert.Equal(20, GameInfo.Food);
        int cost = Play.Activity(10001).GetFood;
        Play.Run("click Yes");
        Assert.Null(Play.Line("AskWindow"));
        Assert.Equal(20 + cost, GameInfo.Food);
        // Hunger goes from 50 to 80, which the hunger slider's Change label shows as +30, and the
        // hour moves from 8 to 9.
        Assert.Equal(80, GameInfo.Hunger);
        Assert.Equal("9", Play.TextOf("HourText"));
        Assert.Equal("" + cost, GameObject.Find("FoodText").GetComponentInChildren<Change>().GetComponent<Text>().text);
        Assert.Equal("+30", GameObject.Find("HungerSlider").GetComponentInChildren<Change>().GetComponent<Text>().text);
        Assert.Equal("Role: <Eat>", Play.Line("Role"));
        Assert.Equal("Background: <Home>", Play.Line("Background"));
    }

    [Fact]
    public void EasyAsksAndCancelsWhileHardRunsAtOnce()
    {
        Play.NewGame(0);
        // On difficulty 0, answering No leaves the clock at day 0 hour 8. On difficulty 1 the same
        // sleep runs with no window and moves the clock to hour 16.
        Play.Run("click Rest", "click 睡觉", "click No");
        Assert.Equal(new Date(0, 8), GameInfo.Date);
        Assert.Null(Play.Line("AskWindow"));

        Play.NewGame(1);
        Play.Run("click Rest", "click 睡觉");
        Assert.Null(Play.Line("AskWindow"));
        Assert.Equal(new Date(0, 16), GameInfo.Date);
    }

    [Fact]
    public void TooLittleMoneyOrFoodOnlyPrompts()
    {
        Play.NewGame(1);
        GameInfo.Money = 0;
        GameInfo.Food = 0;
        Play.Do("Eat", "外出就餐");
        Assert.Equal("PromptText: 余额不足", Play.Line("PromptText"));
        Play.Do("Eat", "在家做饭");
        Assert.Equal("PromptText: 食物不足", Play.Line("PromptText"));
        // Both refusals leave the clock at its start, day 0 hour 8.
        Assert.Equal(new Date(0, 8), GameInfo.Date);
        // The role's first work activity is looked up as 30000 plus its listed id. It still runs
        // with no money and no food, so the clock moves.
        Play.Do("Work", Play.Activity(30000 + ((System.Collections.Generic.List<int>)GameInfo.Role.WorkIds)[0]).name);
        Assert.NotEqual(new Date(0, 8), GameInfo.Date);
    }

    [Fact]
    public void AnOutingUsesAMaskOrCountsADangerousOne()
    {
        Play.NewGame(1);
        GameInfo.Masks = 1;
        Play.Do("Rest", "户外锻炼");
        // The first outing spends the only mask and counts as a plain outing. The second has no
        // mask left, so it counts as both an outing and a dangerous one and stamps DangerOutsDate
        // with the current date.
        Assert.Equal((0, 1, 0), (GameInfo.Masks, GameInfo.Outs, GameInfo.DangerOuts));
        Play.Do("Rest", "户外锻炼");
        Assert.Equal((2, 1), (GameInfo.Outs, GameInfo.DangerOuts));
        Assert.Equal(GameInfo.Date, GameInfo.DangerOutsDate);
    }

    [Fact]
    public void BuyingAMaskTakesItsPriceAndStock()
    {
        Play.NewGame(1);
        GameInfo.Masks = 1;
        Play.Run("wait 2");
        Play.Do("Rest", "户外锻炼");
        (int masks, int stock, int money, int price) = (GameInfo.Masks, GameInfo.MasksStock, GameInfo.Money, GameInfo.GetMasksMoney);
        Play.Run("click BuyMasks");
        Assert.Equal((masks + 1, stock - 1, money - price), (GameInfo.Masks, GameInfo.MasksStock, GameInfo.Money));
        Assert.Equal(masks + 1 + " 个", Play.TextOf("MasksText"));
        List<string> shown = Program.Show();
        // The line after MasksText must be an empty Change label, so buying a mask is expected to
        // show no change number.
        Assert.Equal("Change:", shown[shown.FindIndex(line => line.StartsWith("MasksText:")) + 1]);
        // Neither a purchase with one less money than the price nor one with stock 0 and ample
        // money may change the mask count.
        GameInfo.Money = price - 1;
        Play.Run("click BuyMasks");
        GameInfo.Money = 1000;
        GameInfo.MasksStock = 0;
        Play.Run("click BuyMasks");
        Assert.Equal(masks + 1, GameInfo.Masks);
    }

    [Fact]
    public void EachMorningMovesMasksDrawsNewsRerollsCostsAndSaves()
    {
        Play.NewGame(1);
        // OnlyNews(2) leaves news 2 as the only candidate, so the morning's event text is
        // predictable.
        Play.OnlyNews(2);
        int stock = GameInfo.MasksStock;
        float coefficient = Play.Activity(10002).coefficient;
        Assert.False(File.Exists(GameInfo.SavePath));
        Play.NextMorning();
        // Overnight the stock may move by at most 2 either way, the price float must be nonzero,
        // and activity 10002's coefficient must be rerolled. The save file must then appear and
        // record day 1.
        Assert.InRange(GameInfo.MasksStock, stock - 2, stock + 2);
        Assert.NotEqual(0f, GameInfo.MasksMoneyFloating);
        Assert.NotEqual(coefficient, Play.Activity(10002).coefficient);
        Assert.Equal("EventText: " + GameInfo.NewsInfos.First(n => n.id == 2).text, Play.Line("EventText"));
        Assert.True(File.Exists(GameInfo.SavePath));
        Assert.Equal(1, JsonUtility.FromJson<Save>(File.ReadAllText(GameInfo.SavePath)).date.Day);
    }

    [Fact]
    public void NewsIsShownInTurnAndConfirmingAppliesIt()
    {
        Play.NewGame(1);
        foreach (NewsInfo news in GameInfo.NewsInfos)
        {
            // Ids below 1000 get probability 1 and all others 0, so every ordinary news item is
            // drawn and shown in turn.
            news.probability = news.id < 1000 ? 1 : 0;
        }
        Play.NextMorning();
        NewsInfo[] shown = GameInfo.NewsInfos.Where(n => n.id < 1000).ToArray();
        Assert.Equal("EventText: " + shown[0].text, Play.Line("EventText"));
        (int mood, int price, int stock, int cost) = (GameInfo.Mood, GameInfo.MasksMoney, GameInfo.MasksStock, Play.Activity(10002).money);
        Play.Run("click OK");
        Assert.Equal(mood - 5, GameInfo.Mood);
        // The first news is expected to take 5 mood, cut the stock by 3, and raise the price by
        // half, rounded to nearest. For a price of 11 that is (int)(16.5 + 0.5) = 17. It is also
        // expected to raise activity 10002's money by a fifth, rounded the same way.
        Assert.Equal((int)(price * 1.5f + 0.5f), GameInfo.MasksMoney);
        Assert.Equal("口罩当前价格: " + GameInfo.GetMasksMoney + " 元", Play.TextOf("MasksMoneyText"));
        Assert.Equal(stock - 3, GameInfo.MasksStock);
        Assert.Equal((int)(cost * 1.2f + 0.5f), Play.Activity(10002).money);
        Assert.Equal("EventText: " + shown[1].text, Play.Line("EventText"));
        int food = GameInfo.Food;
        Play.Run("click OK");
        Assert.Equal(food + 5, GameInfo.Food);
        Assert.Null(Play.Line("EventWindow"));
    }

    [Fact]
    public void LowMoodAddsItsNews()
    {
        Play.NewGame(1);
        Play.OnlyNews(1001);
        // News 1001 shows only after a morning with mood 0; with a new game's starting mood, no
        // event window opens.
        GameInfo.Mood = 0;
        Play.NextMorning();
        Assert.Equal("EventText: " + GameInfo.NewsInfos.First(n => n.id == 1001).text, Play.Line("EventText"));

        Play.NewGame(1);
        Play.OnlyNews(1001);
        Play.NextMorning();
        Assert.Null(Play.Line("EventWindow"));
    }

    [Fact]
    public void ADangerousOutingAddsQuarantineNews()
    {
        Play.NewGame(1);
        Play.OnlyNews(2001);
        // With no mask the outing is dangerous, and only then does news 2001 show the next
        // morning.
        GameInfo.Masks = 0;
        Play.Do("Rest", "户外锻炼");
        Play.NextMorning();
        Assert.Equal("EventText: " + GameInfo.NewsInfos.First(n => n.id == 2001).text, Play.Line("EventText"));

        Play.NewGame(1);
        Play.OnlyNews(2001);
        Play.NextMorning();
        Assert.Null(Play.Line("EventWindow"));
    }

    [Fact]
    public void RoleGoesBackToIdleAndTheBackgroundHome()
    {
        Play.NewGame(1);
        Play.Do("Rest", "户外锻炼");
        Assert.Equal("Role: <Exercise>", Play.Line("Role"));
        Assert.Equal("Background: <Park>", Play.Line("Background"));
        // One second after the outing, both the role and the background are expected back at Idle
        // and Home.
        Play.Run("wait 1");
        Assert.Equal("Role: <Idle>", Play.Line("Role"));
        Assert.Equal("Background: <Home>", Play.Line("Background"));
    }

    [Fact]
    public void MusicFadesInAndOutBeforeABadEnding()
    {
        Play.Start();
        AudioSource music = GameObject.Find("BGM").GetComponent<AudioSource>();
        // Right after start the music is near silent and reaches full volume within a second.
        // After two taps, Start and five seconds, BGM is looked up again for the new scene.
        Assert.InRange(music.volume, 0f, 0.1f);
        Play.Run("wait 1");
        Assert.Equal(1f, music.volume);
        Play.Run("tap", "tap", "click Start", "wait 5");
        music = GameObject.Find("BGM").GetComponent<AudioSource>();
        GameInfo.Health = 1;
        Play.Do("Rest", "户外锻炼", confirm: true);
        Play.Run("wait 0.5");
        // Half a second into the fatal outing the volume is mid-fade, between 0.3 and 0.7, and the
        // game scene is still up.
        Assert.InRange(music.volume, 0.3f, 0.7f);
        Assert.NotNull(Play.Line("GameManager"));
    }
}

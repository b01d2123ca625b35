/*
 * Checks, one at a time, the pieces the game is built on: the delayed button, tap events, the
 * example validators and benchmark spawner, the CSV reader with its typed cells, Date arithmetic,
 * the Event wrappers and a Role save round trip. The last cases load the real tables from
 * Resources. They check that every activity and news row parses and that each id a role names
 * exists in the matching table.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TMPro;
using TMPro.Examples;
using UnityEngine;
using Xunit;

public class LibraryTests
{
    [Fact]
    public void DelayButtonRunsItsClickHalfASecondLater()
    {
        Play.Start();
        GameObject go = new GameObject("Delayed");
        int clicks = 0;
        go.AddComponent<DelayButton>().onClick.AddListener(() => clicks++);
        CanvasGroup group = go.AddComponent<CanvasGroup>();
        group.interactable = false;
        Engine.Click(go);
        // A click while the CanvasGroup is not interactable must do nothing, even after the half
        // second has passed.
        Play.Run("wait 0.6");
        Assert.Equal(0, clicks);
        group.interactable = true;
        Engine.Click(go);
        // 23 frames of 0.02 seconds make 0.46 seconds, still short of the half-second delay; the
        // further 0.1 seconds carries the click past it.
        for (int i = 0; i < 23; i++)
        {
            Engine.Frame();
        }
        Assert.Equal(0, clicks);
        Play.Run("wait 0.1");
        Assert.Equal(1, clicks);
    }

    [Fact]
    public void TapEventFiresOncePerTap()
    {
        Play.Start();
        int taps = 0;
        new GameObject("Taps").AddComponent<TapEventManager>().TapEvent.AddListener(() => taps++);
        Engine.Frame();
        // One tap between two frames must raise the event exactly once.
        Engine.Tap();
        Engine.Frame();
        Assert.Equal(1, taps);
    }

    [Fact]
    public void DigitValidatorTakesDigitsOnly()
    {
        TMP_DigitValidator validator = new TMP_DigitValidator();
        string text = "";
        int pos = 0;
        Assert.Equal('7', validator.Validate(ref text, ref pos, '7'));
        Assert.Equal(1, pos);
        Assert.Equal((char)0, validator.Validate(ref text, ref pos, 'a'));
        Assert.Equal(1, pos);
    }

    [Fact]
    public void PhoneNumberValidatorFormatsDigitByDigit()
    {
        TMP_PhoneNumberValidator validator = new TMP_PhoneNumberValidator();
        string text = "";
        int pos = 0;
        foreach (char ch in "5551234567")
        {
            validator.Validate(ref text, ref pos, ch);
        }
        // Ten digits become "(555) 123-4567", fourteen characters with the caret at the end, and a
        // dash typed afterwards is rejected.
        Assert.Equal("(555) 123-4567", text);
        Assert.Equal(14, pos);
        Assert.Equal((char)0, validator.Validate(ref text, ref pos, '-'));
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    public void Benchmark03SpawnsTheTextObjects(int spawnType)
    {
        Play.Start();
        Benchmark03 benchmark = new GameObject("Benchmark").AddComponent<Benchmark03>();
        benchmark.SpawnType = spawnType;
        benchmark.NumberOfNPC = 5;
        benchmark.TheFont = new Font();
        Engine.Frame();
        // Spawn type 0 is expected to make TextMeshPro objects, and type 1 TextMesh objects whose
        // renderer uses the given font's material; each shows "@".
        int spawned = spawnType == 0 ? Engine.Visible().Count(go => go.GetComponent<TextMeshPro>() is TextMeshPro t && t.text == "@")
            : Engine.Visible().Count(go => go.GetComponent<TextMesh>() is TextMesh t && t.text == "@" && go.GetComponent<Renderer>().sharedMaterial == benchmark.TheFont.material);
        Assert.Equal(5, spawned);
    }

    [Fact]
    public void CsvReadsAFileAndFindsARowById()
    {
        string file = Path.GetTempFileName();
        File.WriteAllText(file, "ID,名称,列表\n3,甲,1|2\n7,乙,4|5|\n");
        Csv csv = new Csv(file);
        Assert.Equal(2, csv.Length);
        Assert.Equal("乙", (string)csv.Read(7)["名称"]);
        // A trailing bar yields a 0 entry, so "4|5|" reads as 4, 5, 0. An ID cell also converts to
        // Date, where 3 means day 0 hour 3, and an absent id gives null.
        Assert.Equal(new List<int> { 4, 5, 0 }, (List<int>)csv.Read(7)["列表"]);
        Assert.Equal(3, (int)csv.row[0]["ID"]);
        Assert.Equal(new Date(0, 3), (Date)csv.row[0]["ID"]);
        Assert.Null(csv.Read(9));
    }

    [Fact]
    public void DateCarriesAndBorrowsWholeDays()
    {
        Date date = new Date(1, 50);
        // Hours carry and borrow in 24s: day 1 plus 50 hours is day 3 hour 2, and day 3 minus 25
        // hours is day 1 hour 23. Casting to int gives total hours, so day 2 minus one hour is 47.
        Assert.Equal((3, 2), (date.Day, date.Hour));
        date = new Date(3, -25);
        Assert.Equal((1, 23), (date.Day, date.Hour));
        Assert.Equal(26, (int)(new Date(0, 20) + new Date(0, 6)));
        Assert.Equal(47, (int)(new Date(2, 0) - 1));
        Assert.Equal("第1天2点", new Date(1, 2).ToString());
    }

    [Fact]
    public void EventRaisesToItsSubscriber()
    {
        UnityEngine.Event<int> withValue = new UnityEngine.Event<int>();
        int got = 0;
        withValue.OnTrigger(1);
        withValue.trigger += value => got = value;
        withValue.OnTrigger(5);
        UnityEngine.Event plain = new UnityEngine.Event();
        plain.OnTrigger();
        plain.trigger += () => got++;
        plain.OnTrigger();
        // A trigger raised before anyone subscribes is lost, so only 5 and then one increment
        // reach got, giving 6.
        Assert.Equal(6, got);
    }

    [Fact]
    public void AddedNewsIdsStayOnTheRoleThroughASave()
    {
        Csv roles = new Csv(Resources.Load("Table/职业属性", typeof(TextAsset)) as TextAsset);
        GameInfo.Role = new Role(roles, 1);
        GameInfo.Role.UnderMoods.Add(1001);
        GameInfo.Role.Quarantines.Add(2001);
        Save save = JsonUtility.FromJson<Save>(JsonUtility.ToJson(Save.CreateSave()));
        Assert.Contains(1001, (List<int>)save.role.UnderMoods);
        Assert.Contains(2001, (List<int>)save.role.Quarantines);
    }

    [Fact]
    public void TablesHoldEveryIdThatARoleNames()
    {
        Csv roles = new Csv(Resources.Load("Table/职业属性", typeof(TextAsset)) as TextAsset);
        Csv activities = new Csv(Resources.Load("Table/行为属性", typeof(TextAsset)) as TextAsset);
        Csv news = new Csv(Resources.Load("Table/事件条件", typeof(TextAsset)) as TextAsset);
        List<GameEventInfo> infos = activities.row.Select(row => new GameEventInfo(activities, row["ID"])).ToList();
        // These infos, like the NewsInfo and Role objects below, are passed straight to
        // Assert.True, so each converts to bool.
        Assert.All(infos, info => Assert.True(info));
        Assert.All(news.row, row => Assert.True(new NewsInfo(news, row["ID"])));
        Assert.Equal(14, roles.Length);
        foreach (Dictionary<string, Csv.String> row in roles.row)
        {
            Role role = new Role(roles, row["ID"]);
            Assert.True(role);
            foreach (int id in ((List<int>)role.EventIds).Where(id => id != 0))
            {
                // Event ids of 0 are skipped. Every other one must be an ordinary news id below
                // 1000 that the news table holds.
                Assert.True(id < 1000 && news.Read(id) != null);
            }
            foreach ((GameEventInfo.Type type, Csv.String ids) in new[] { (GameEventInfo.Type.eat, role.EatIds), (GameEventInfo.Type.rest, role.RestIds), (GameEventInfo.Type.work, role.WorkIds) })
            {
                foreach (int id in ids)
                {
                    // An activity id carries its type in the thousands, so a role's listed id is
                    // matched against the id modulo 1000 of an activity of that type. For example,
                    // activity 30002 matches a work id of 2.
                    Assert.Contains(infos, info => info.type == type && info.id % 1000 == id);
                }
            }
        }
    }
}

/*
 * Builds the achievement list from the achievement table, tracks during a run which achievements
 * can still be earned, and saves unlocked ones as bits in PlayerPrefs. setAchievement must run
 * first to fill achis and the menu entries. initAchievementStuff then subscribes to GameInfo
 * events, resets each entry's eligibility by role and zeroes the run counters. Event handlers and
 * OnEveryDay clear eligibility during the run, and updateAtEnd applies the end checks and saves.
 * Indexes into achis follow the table's row order, and bit i of the saved value stands for row i.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementManager : SingletonMono<AchievementManager>
{
    /// <summary>
    /// Static, so it stays set across scenes; any later instance destroys its own GameObject in
    /// Awake.
    /// </summary>
    public static bool isCloned;
    private GameObject AchievementMenuContent;
    public GameObject AchievementPrefab;
    GameObject[] achievements;
    AchievementInfo[] achis;

    /// <summary>
    /// Bit i is set once achievement i is unlocked; bits are only added, then ORed into the saved
    /// value.
    /// </summary>
    int achievementStat; //for save, in bit mode
    int count;

    //temporary variable for calculating achievement
    #region temp
    bool haveBeenLowHealth = false;
    bool haveExercised = false;
    bool haveWorked = false;

    int studyTimes = 0;
    int spending = 0;

    int gameTime = 0;
    int totalTime = 0;
    int sadTime = 0;
    #endregion

    void Awake()
    {
        if (!AchievementManager.isCloned)
        {
            AchievementManager.isCloned = true;
        }
        else
        {
            Destroy(this.gameObject);
        }  
    }

    public GameObject[] Achievements
    {
        get
        {
            return achievements;
        }
    }

    public int AchievementStat
    {
        get
        {
            return achievementStat;
        }
    }

    public void setAchievement()
    {
        AchievementMenuContent = GameObject.Find("Middle");

        DontDestroyOnLoad(this);

        achievementStat = 0;

        Csv csv = new Csv(Resources.Load("Table/成就", typeof(TextAsset)) as TextAsset);
        count = csv.row.Count;
        achis = new AchievementInfo[count];
        achievements = new GameObject[count];


        // Row i becomes achis[i] and bit i of the saved value, so table order fixes every
        // hardcoded index below.
        for (int i = 0; i < count; i++)
        {
            int id = csv.row[i]["ID"];
            string name = csv.row[i]["成就名称"];
            string description = csv.row[i]["成就描述"];
            string jobLimit = csv.row[i]["职业限定"];
            // Only the exact value 是 counts as true; any other cell value gives false.
            bool isAfterEnd = (string)csv.row[i]["是否为结局后"] == "是";
            int jobLimitVal = setJobLimit(jobLimit);
            

            achievements[i] = Instantiate(AchievementPrefab, AchievementMenuContent.transform);

            achis[i] = achievements[i].AddComponent<AchievementInfo>();
            achis[i].Init(id, name, description, jobLimitVal, isAfterEnd);

            Text[] texts = achievements[i].GetComponentsInChildren<Text>();

            foreach (Text t in texts)
            {
                if (t.gameObject.name == "NameT")
                {
                    t.text = name;
                }
            }
        }
    }

    /// <summary>
    /// Turns a |-separated job list into a role mask, where each job adds a pair of adjacent bits
    /// so two consecutive role ids match it: 3 covers Role.id 1 and 2, and 12 covers 3 and 4. The 无
    /// entry adds nothing, which leaves 0, and AchievementInfo treats 0 as no restriction.
    /// </summary>
    private int setJobLimit(string JobLimitString)
    {
        int re = 0;

        string[] jobs = JobLimitString.Split('|');

        for (int i = 0; i < jobs.Length; i++)
        {
            switch (jobs[i])
            {
                case "无":
                    break;

                case "医生":
                    re += 3;
                    break;

                case "大学生":
                    re += 12;
                    break;

                case "生产行业员工":
                    re += 48;
                    break;

                case "外卖员":
                    re += 192;
                    break;

                case "互联网工作者":
                    re += 768;
                    break;

                case "行政人员":
                    re += 3072;
                    break;

                case "无业者":
                    re += 12288;
                    break;

                default:
                    // Unknown names are logged and add nothing to the mask.
                    Debug.LogWarning("Wrong job: " + jobs[i] + " in row" + i + " of 成就.CSV");
                    break;
            }
        }

        return re;
    }

    protected override void Init()
    {
    }



    /// <summary>
    /// Call after setAchievement and at the start of each run; handlers are added on every call and
    /// none are removed here.
    /// </summary>
    public void initAchievementStuff()
    {
        setEvent();
        initAchievementEffective();
        initTempV();
    }

    private void initAchievementEffective()
    {
        for (int i = 0; i < achis.Length; i++)
        {
            achis[i].initEffective();
        }
    }

    /// <summary>
    /// Clears achievements whose end-of-run conditions fail, then unlocks every after-end
    /// achievement that is still eligible and saves. Entries 12 and 14 are always cleared here, so
    /// they can only be unlocked through updateAchievement, as MenuManager does for 14.
    /// </summary>
    public void updateAtEnd()
    {
        //false if not match

        if (achis[12].IsEffective == true)
        {
            achis[12].IsEffective = false;
        }

        if (achis[14].IsEffective == true)
        {
            achis[14].IsEffective = false;
        }

        if (GameInfo.Outs != 0)
        {
            achis[0].IsEffective = false;
        }

        if (GameInfo.Masks < 40)
        {
            achis[1].IsEffective = false;
        }

        // Needs health to have dropped below 5 at some point (OnHealth) and to end at 100 or more.
        if (haveBeenLowHealth == false || GameInfo.Health < 100)
        {
            achis[4].IsEffective = false;
        }

        if (spending < 10000)
        {
            achis[6].IsEffective = false;
        }

        if (GameInfo.Health < 100 || GameInfo.Hunger < 100 || GameInfo.Mood < 100 || GameInfo.Money < 5000 || GameInfo.Masks > 0)
        {
            achis[8].IsEffective = false;
        }

        // Kept only if Outs is nonzero and Outs and DangerOuts are not both positive; e.g. Outs 3
        // with DangerOuts 0 keeps it.
        if ((GameInfo.Outs > 0 && GameInfo.DangerOuts > 0) || GameInfo.Outs == 0)
        {
            achis[10].IsEffective = false;
        }

        // Sad hours must be at least 80 percent of event hours; 40 of 50 gives 0.8 and keeps it.
        if ((float)sadTime / totalTime < 0.8)
        {
            achis[11].IsEffective = false;
        }

        for (int i = 0; i < achis.Length; i++)
        {
            if (achis[i].IsAfterEnd && achis[i].IsEffective)
            {
                // The bit test makes the add act as an OR, so a bit that is already set is never
                // added twice.
                if ((achievementStat & (1 << i)) == 0)
                {
                    achievementStat += (1 << i);
                }
            }
        }

        //update
        updateAchievementStat();
    }

    public void updateAchievement(int index)
    {
        if ((achievementStat & (1 << index)) == 0)  //if hasn't been unlock
        {
            achievementStat += (1 << index);
        }

        updateAchievementStat();
    }

    private void updateAchievementStat()
    {
        // Merging with the stored value keeps achievements unlocked in earlier runs, because bits
        // are only ever set.
        int stat = PlayerPrefs.GetInt("Achievement");
        stat = stat | achievementStat;

        PlayerPrefs.SetInt("Achievement", stat);
    }

    void initTempV()
    {
        haveBeenLowHealth = false;
        haveExercised = false;
        haveWorked = false;

        studyTimes = 0;
        spending = 0;

        gameTime = 0;
        totalTime = 0;
        sadTime = 0;
    }

    /// <summary>
    /// Handler for GameInfo.OnEverday. It clears the daily-streak achievements whose condition that
    /// day failed, then resets the daily counters; spending, totalTime and sadTime keep adding over
    /// the whole run.
    /// </summary>
    void OnEveryDay()
    {
        if (achis[3].IsEffective == true && haveExercised == false)
        {
            achis[3].IsEffective = false;
        }

        if (achis[5].IsEffective == true && studyTimes < 1)
        {
            achis[5].IsEffective = false;
        }

        if (achis[7].IsEffective == true && haveWorked == false)
        {
            achis[7].IsEffective = false;
        }

        // Fewer than 8 hours counted from events 20001-20003 in one day loses 13.
        if (achis[13].IsEffective == true && gameTime < 8)
        {
            achis[13].IsEffective = false;
        }

        haveExercised = false;
        haveWorked = false;

        studyTimes = 0;

        gameTime = 0;
    }

    void OnHealth(int n)
    {
        if (n < 5)
        {
            haveBeenLowHealth = true;
        }
    }

    void OnEvent(GameEventInfo info)
    {
        spending += info.GetMoney;
        int id = info.id;

        //2
        if (achis[2].IsEffective == true)
        {
            if (id == 10002 || id == 10003 || id == 10004 || id == 10005 || id == 10007 || id == 10008 || id == 10009)
            {
                achis[2].IsEffective = false;
            }
        }

        //3, OnEveryDay
        //4, OnHealth
        if (id == 20004 || id == 20005)
        {
            haveExercised = true;
        }
        //6, OnEvent
        if (id == 30007 || id == 30008)
        {
            studyTimes++;
        }
        if (id == 30001 || id == 30002 || id == 30003 || id == 30004 || id == 30005 || id == 30006 || 
            id == 30009 || id == 30010 || id == 30011 || id == 30012)
        {
            haveWorked = true;
        }
        //9
        if (achis[9].IsEffective == true)
        {
            // An event from hour 23 through hour 5 clears 9, unless it is event 20006.
            if (GameInfo.Date.Hour > 22 || GameInfo.Date.Hour < 6)
            {
                if (id != 20006)  //sleepy
                {
                    achis[9].IsEffective = false;
                }
            }
        }
        //11, addSadTime
        if (id == 20001 || id == 20002 || id == 20003)
        {
            gameTime += info.date.Hour;
        }

        //13, OnEveryDay

        totalTime += info.date.Hour;
    }

    public void addSadTime(int num)
    {
        this.sadTime += num;
    }

    void setEvent()
    {
        GameInfo.OnEverday += () => OnEveryDay();
        GameInfo.OnNewEvent += (GameEventInfo value) => OnEvent(value);
        GameInfo.OnHealth += (int value) => OnHealth(value);
    }
}

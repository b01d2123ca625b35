/*
 * Runs the main-menu scene. It plays two advice panels in turn, each lasting AdviceLifeTime
 * seconds, then shows the main menu and switches between its submenus. Start builds the
 * achievement entries through AchievementManager, marks the ones unlocked in PlayerPrefs and lays
 * out the achievement list, while changeMenu routes button names to submenus or scene changes.
 * SceneChangingManager.IsAdviceUpdated is the shared flag that, once set, skips the advice
 * sequence on later visits to this scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuManager : SingletonMono<MenuManager>
{
    //for advice panel update
    [SerializeField] [Header("Advice")] GameObject AdvicePanel;
    [SerializeField] GameObject ProducerAdvicePanel;
    /// <summary>
    /// Which advice panel comes next: 0 shows the producer panel, and 1 ends the sequence.
    /// </summary>
    private int step;
    /// <summary>
    /// Seconds into the current advice panel, from 0 to AdviceLifeTime.
    /// </summary>
    private float time;
    private const float AdviceLifeTime = 4f;

    //for submenus
    [SerializeField][Header("SubMenu")] GameObject MainMenu;
    [SerializeField] GameObject OptionMenu;
    [SerializeField] GameObject TutorialMenu;
    [SerializeField] GameObject StaffMenu;
    [SerializeField] GameObject AchievementMenu;
    [SerializeField] GameObject AchievementDescription;
    GameObject CurrentActiveMenu;

    //for ask panel
    public GameObject AskWindow;

    //local data
    [Header("LocalData")]GameObject[] Achievements;

    #region achievementLayout
    //    achievement's background, state...
    [SerializeField] [Header("AchievementLayout")] Sprite AchieveSprite;
    [SerializeField] GameObject AchievementBottom;
    /// <summary>
    /// setAchiLayout and setContentSize make each of the two layout steps in setAchievementColor
    /// run once per instance.
    /// </summary>
    bool setAchiLayout;
    bool setContentSize;
    bool setAchi;
    #endregion

    #region OptionButton
    [SerializeField][Header("OptionButton")] Sprite EasyNormalButton;
    [SerializeField] Sprite HardNormalButton;
    [SerializeField] Sprite EasySelectedButton;
    [SerializeField] Sprite HardSelectedButton;
    
    public Color selectedColorEasy;
    public Color selectedColorHard;
    #endregion

    /// <summary>
    /// GameInfo.Init runs here, before Start. Whether the save file exists decides if starting a
    /// game first opens the ask window.
    /// </summary>
    private void Awake()
    {
        GameInfo.Init();
        if (System.IO.File.Exists(GameInfo.SavePath))
        {
            GameInfo.haveSaveData = true;
        }
    }

    void Start()
    {
        // Builds the achievement entries before setAchievementColor reads
        // AchievementManager.Achievements.
        if (!setAchi)
        {
            SingletonMono<AchievementManager>.Instance.setAchievement();
            setAchi = true;
        }

        setAchievementColor();

        MainMenu.SetActive(false);
        ProducerAdvicePanel.SetActive(false);
        OptionMenu.SetActive(false);
        StaffMenu.SetActive(false);
        AchievementMenu.SetActive(false);
        TutorialMenu.SetActive(false);

        AskWindow.SetActive(false);

        // Coming back to this scene after the advice has played skips straight to the main menu.
        if (SingletonMono<SceneChangingManager>.Instance.IsAdviceUpdated)
        {
            AdvicePanel.SetActive(false);
            SingletonMono<SceneChangingManager>.Instance.fadeIn(0, 0, true);
            MainMenu.SetActive(true);
        }

        // Defaults are difficulty 0 and no achievements unlocked.
        if (!PlayerPrefs.HasKey("Difficulty"))
        {
            PlayerPrefs.SetInt("Difficulty", 0);
        }

        if (!PlayerPrefs.HasKey("Achievement"))
        {
            PlayerPrefs.SetInt("Achievement", 0);
        }
    }

    void Update()
    {
        if (!SingletonMono<SceneChangingManager>.Instance.IsAdviceUpdated)
        {
            updateAdvice();
        }
    }

    void updateAdvice()
    {
        //allow click to skip advicepanel
        if (Input.GetMouseButtonDown(0))
        {
            SingletonMono<SceneChangingManager>.Instance.fadeIn(0, 0, false);
            time = AdviceLifeTime;
        }

        // Over a 4-second panel, fadeIn is called during the first second and fadeOut from second
        // 3 to 4.
        if (time < AdviceLifeTime)
        {
            time += Time.deltaTime;
            if (time < 1)
            {
                SingletonMono<SceneChangingManager>.Instance.fadeIn(0, 1, false);
            }
            if (time > 3)
            {
                SingletonMono<SceneChangingManager>.Instance.fadeOut(3, AdviceLifeTime, false);
            }
        }
        else
        {
            time = 0;
            switch (step)
            {
                case 0:
                    ProducerAdvicePanel.SetActive(true);
                    break;
                case 1:
                    MainMenu.SetActive(true);
                    // Once this is set, Update stops calling updateAdvice.
                    SingletonMono<SceneChangingManager>.Instance.IsAdviceUpdated = true;
                    SingletonMono<SceneChangingManager>.Instance.fadeIn(0, 0, true);
                    AdvicePanel.SetActive(false);
                    break;
            }
            step++;

        }
    }

    /// <summary>
    /// Hides the submenu shown before, then shows the one named by submenu, matched without regard
    /// to case. Names that only change scene or open the ask window leave CurrentActiveMenu
    /// unchanged.
    /// </summary>
    public void changeMenu(string submenu)
    {
        if (CurrentActiveMenu != null)
        {
            CurrentActiveMenu.SetActive(false);
        }

        string low = submenu.ToLower();

        switch (low)
        {
            case "tutorial":
                TutorialMenu.SetActive(true);
                CurrentActiveMenu = TutorialMenu;
                break;

            case "option":
                OptionMenu.SetActive(true);
                CurrentActiveMenu = OptionMenu;

                int d = PlayerPrefs.GetInt("Difficulty");
                setDifficultyButtonColor(d);

                break;

            case "staff":
                // Opening the staff list unlocks achievement 14, which updateAtEnd never unlocks.
                SingletonMono<AchievementManager>.Instance.updateAchievement(14);
                StaffMenu.SetActive(true);
                CurrentActiveMenu = StaffMenu;
                break;

            case "achievement":
                AchievementMenu.SetActive(true);
                
                AchievementDescription.SetActive(false);
                CurrentActiveMenu = AchievementMenu;
                setAchievementColor();
                break;

            case "game":
                // With a save present, the first request opens the ask window, and a second
                // request while it is open starts a new game.
                if (GameInfo.haveSaveData && !AskWindow.activeInHierarchy)
                {
                    showAndHideAskWindow();
                }
                else
                {
                    SingletonMono<SceneChangingManager>.Instance.changeSceneWithFadingOut();
                }
                break;
            
            case "loadgame":
                GameInfo.isLoad = true;
                SingletonMono<SceneChangingManager>.Instance.changeSceneWithFadingOut();
                break;

            case "main":
                break;

            default:
                Debug.LogWarning("Can't find this sort of submenu");
                break;
        }
    }


    #region ChangeMenu

    public void showAndHideAskWindow()
    {
        if (!AskWindow.activeInHierarchy)
        {
            AskWindow.SetActive(true);
        }
        else
        {
            AskWindow.SetActive(false);
        }
    }
    #endregion

    #region submenuSetting

    public void setDifficulty(int difficulty)
    {
        if (difficulty != 0 && difficulty != 1)
        {
            Debug.LogWarning("Set wrong difficulty");
            return;
        }

        PlayerPrefs.SetInt("Difficulty", difficulty);
        setDifficultyButtonColor(difficulty);
    }

    /// <summary>
    /// Sizes the description panel to its text plus 100 units and places it under the clicked
    /// achievement, or above it if it would run past the bottom of the view.
    /// </summary>
    public void showAchievementDescription(string description, RectTransform achiRT)
    {
        AchievementDescription.SetActive(true);

        Text t = AchievementDescription.GetComponentInChildren<Text>();
        t.text = description;
        RectTransform rt = AchievementDescription.GetComponent<RectTransform>();
        rt.sizeDelta = new Vector2(rt.sizeDelta.x, 100 + t.preferredHeight);

        PolygonCollider2D p = achiRT.gameObject.GetComponentInChildren<PolygonCollider2D>();
        // Takes the collider position in the space of the achievement's grandparent, then uses it
        // as the panel's localPosition.
        Vector3 pos = achiRT.parent.parent.InverseTransformPoint(p.transform.position);
        // Dividing the world height by the panel's scale gives the collider height in the panel's
        // units.
        float pHeight = p.bounds.size.y / rt.transform.lossyScale.x;
        rt.localPosition = pos - new Vector3(0, pHeight / 2 + rt.sizeDelta.y + 10, 0);

        // Screen height at a 1080-unit width; a 1080x1920 screen gives 1920.
        float viewHeight = Screen.height * 1080f / Screen.width;

        // Tests the panel's lower edge against the bottom of the view, shifted by the parent's top
        // offset, with a 20-unit margin.
        if (rt.localPosition.y - (rt.sizeDelta.y / 2) < -viewHeight + 20 - rt.parent.gameObject.GetComponent<RectTransform>().offsetMax.y)
        {
            rt.localPosition = (pos + new Vector3(0, (pHeight + rt.sizeDelta.y) / 2 + 10, 0));
        }
    }

    public void hideAchievementDescription()
    {
        AchievementDescription.SetActive(false);
    }

    /// <summary>
    /// Highlights the child image named after the chosen difficulty and resets the other; values
    /// other than 0 and 1 change nothing.
    /// </summary>
    private void setDifficultyButtonColor(int difficulty)
    {
        Image[] images = OptionMenu.GetComponentsInChildren<Image>();
        if (difficulty == 0)
        {
            foreach (Image im in images)
            {
                if (im.gameObject.name == "Easy")
                {
                    im.sprite = EasySelectedButton;
                    im.color = selectedColorEasy;
                }
                else if (im.gameObject.name == "Hard")
                {
                    im.sprite = HardNormalButton;
                    im.color = Color.white;
                }
            }
        }
        else if (difficulty == 1)
        {
            foreach (Image im in images)
            {
                if (im.gameObject.name == "Hard")
                {
                    im.sprite = HardSelectedButton;
                    im.color = selectedColorHard;
                }
                else if (im.gameObject.name == "Easy")
                {
                    im.sprite = EasyNormalButton;
                    im.color = Color.white;
                }
            }
        }
    }
    #endregion

    #region AchievementMenu

    /// <summary>
    /// Marks every achievement whose bit is set in the saved value as completed, then adjusts the
    /// scrolling layout. Entries are never switched back to the unfinished look here.
    /// </summary>
    private void setAchievementColor()
    {
        if (Achievements == null)
        {
            Achievements = SingletonMono<AchievementManager>.Instance.Achievements;
        }

        int a = PlayerPrefs.GetInt("Achievement");

        for (int i = 0; i < Achievements.Length; i++)
        {
            if ((a & (1 << i)) == (1 << i))
            {
                Achievements[i].GetComponent<Image>().sprite = AchieveSprite;
                Text[] texts = Achievements[i].GetComponentsInChildren<Text>();

                foreach (Text t in texts)
                {
                    if (t.gameObject.name == "StateT")
                    {
                        t.text = "已完成";
                    }
                }
            }
        }

        //after set color, re-set layout
        float AchievementGridHeight = Screen.height * 1080f / Screen.width;
        // Same formula as the cell height in MiddleGridLayoutManagement. At 1080x1920 the height
        // is 1920, the ratio is 0.161 and the difference is 1920 × 0.161 − 0.5 = 308.62.
        float ratio = (AchievementGridHeight - 998.4f) / 3 / AchievementGridHeight + 0.001f;

        float difference = AchievementGridHeight * ratio - 0.5f;
        
        // The first call, from Start, moves the bottom marker down by one difference per entry
        // beyond three, plus the height above 1920. The next call, when the menu opens, extends
        // the content's offsetMin by the same amount per entry.
        if (Achievements.Length > 3 && !setAchiLayout)
        {
            setAchiLayout = true;
            Vector3 pos = AchievementBottom.transform.localPosition;

            pos.y -= (Achievements.Length - 3) * difference + AchievementGridHeight - 1920;
            AchievementBottom.GetComponent<RectTransform>().localPosition = pos;
        }
        else if (Achievements.Length > 3 && setAchiLayout && !setContentSize)
        {
            setContentSize = true;
            AchievementBottom.transform.parent.gameObject.GetComponent<RectTransform>().offsetMin = new Vector2(0, -(Achievements.Length - 3) * difference);
        }
    }
    #endregion

}

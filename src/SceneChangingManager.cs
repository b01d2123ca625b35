/*
 * Scene switching and screen fades, kept as one scene object found through SingletonMono. A
 * full-screen MaskPanel image is faded by changing its alpha: fadeOutUpdate and fadeInUpdate only
 * raise flags, and Update then calls fadeOut or fadeIn every frame until the one-second run ends.
 * The time field is shared by both fades and holds -1 while neither is running. Scene changes
 * record ending data, reset GameInfo and load Game, GoodEnding, BadEnding or MainMenu, some after
 * a delay matching the fade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// 场景管理器
/// </summary>
public class SceneChangingManager : SingletonMono<SceneChangingManager>
{
    public struct EndValue
    {
        public int health;
        public int hungry;
        public int mood;

        public EndValue(int hp, int hu, int mo)
        {
            health = hp;
            hungry = hu;
            mood = mo;
        }
    }

    private EndValue ev;
    public EndValue EV { get { return ev; } }

    private Image MaskPanelImg;

    private string tempJob;
    public string TempJob { get { return tempJob; } }

    private string tempBadEnding;
    public string TempBadEnding { get { return tempBadEnding; } }

    private bool isAdviceUpdated;
    public bool IsAdviceUpdated { get { return isAdviceUpdated; } set { isAdviceUpdated = value; } }

    private void Awake()
    {
    }

    private float time = -1f;

    private void showMask()
    {
        if (MaskPanelImg == null)
        {
            // GameObject.Find returns only active objects, so the panel must be active at first
            // lookup; a cached image from an unloaded scene compares equal to null and is looked
            // up again.
            MaskPanelImg = GameObject.Find("MaskPanel").GetComponent<Image>();
        }

        if (MaskPanelImg != null)
        {
            MaskPanelImg.gameObject.SetActive(true);
            Color tempColor = MaskPanelImg.color;
            tempColor.a = 0;
            MaskPanelImg.color = tempColor;
        }
    }

    private AsyncOperation async;

    /// <summary>
    /// 监测到游戏胜利、失败或者点击开始等按钮，跳转到相应场景
    /// 该方法为淡出黑幕转场使用
    /// </summary>
    public void changeSceneWithFadingOut()
    {
        fadeOutUpdate();

        GameInfo.difficulty = PlayerPrefs.GetInt("Difficulty");
        // With more than one scene loaded no new load starts, though the fade already begun keeps
        // running.
        if (SceneManager.sceneCount > 1)
        {
            return;
        }
        async = SceneManager.LoadSceneAsync("Game");
        // Activation is held until loadAsync allows it after 1.1 seconds, just after the
        // one-second fade driven by Update reaches full opacity.
        async.allowSceneActivation = false;
        StartCoroutine(loadAsync());
    }

    IEnumerator loadAsync()
    {
        yield return new WaitForSeconds(1.1f);
        async.allowSceneActivation = true;
    }

    /// <summary>
    /// 监测到游戏胜利、失败或者点击开始等按钮，跳转到相应场景
    /// </summary>
    public void changeScene()
    {
        GameInfo.difficulty = PlayerPrefs.GetInt("Difficulty");
        SceneManager.LoadScene("Game");
    }

    /// <summary>
    /// 监测到游戏胜利或者失败，跳转到相应场景
    /// </summary>
    /// <param name="sceneName"></param>
    public void changeScene(string sceneName)
    {
        if (sceneName == "GoodEnding")
        {
            // Role name and stats are copied before GameInfo.Init so the ending scene can read
            // them through TempJob and EV.
            tempJob = GameInfo.Role.name;
            ev = new EndValue(GameInfo.Health, GameInfo.Hunger, GameInfo.Mood);
            GameInfo.Init();
            SceneManager.LoadScene("GoodEnding");
            return;
        }
        else if (sceneName == "MainMenu")
        {
            GameInfo.Init();
            SceneManager.LoadScene("MainMenu");
            return;
        }
        else
        {
            // Any other name is stored as TempBadEnding and the BadEnding scene is loaded.
            tempBadEnding = sceneName;
            GameInfo.Init();
            SceneManager.LoadScene("BadEnding");
        }
    }

    public void changeSceneAfterOneSecond(string sceneName)
    {
        // showMask only activates the panel at zero alpha; the scene switch itself happens one
        // second later in loadAfterOneSecond.
        showMask();
        BGMManager.Instance.fadeOut();
        StartCoroutine(loadAfterOneSecond(sceneName));
    }

    IEnumerator loadAfterOneSecond(string sceneName)
    {
        yield return new WaitForSeconds(1.0f);
        changeScene(sceneName);
    }

    //begin为时间起始点,end为时间结束点,setPassive为是否在淡入结束时关闭遮罩
    public void fadeIn(float begin, float end, bool setPassive)
    {
        if (time == -1f)
        {
            if (MaskPanelImg == null)
            {
                MaskPanelImg = GameObject.Find("MaskPanel").GetComponent<Image>();
            }
            MaskPanelImg.gameObject.SetActive(true);
            Color tempColor = MaskPanelImg.color;
            tempColor.a = 1;
            MaskPanelImg.color = tempColor;
            time = begin;

        }

        // Ends the fade once time has passed end or lies before begin, resetting time to -1 so the
        // next fade starts fresh.
        if (time >= end || time < begin)
        {
            isFadingIn = false;
            time = -1f;
            if (setPassive)
            {
                MaskPanelImg.gameObject.SetActive(false);
            }
            return;
        }
        if (time < end)
        {
            time += Time.deltaTime;
            Color tempColor = MaskPanelImg.color;
            // Opacity falls linearly: with begin 0, end 1 and time 0.25 the alpha is 0.75.
            tempColor.a = (end - time) / (end - begin);
            MaskPanelImg.color = tempColor;
        }
    }

    private bool isFadingOut;
    private bool isFadingIn;

    //begin为时间起始点，end为时间结束点，setPassive为是否在淡出结束时关闭遮罩
    public void fadeOut(float begin, float end, bool setPassive)
    {
        if (time == -1f)
        {
            if (MaskPanelImg == null)
            {
                MaskPanelImg = GameObject.Find("MaskPanel").GetComponent<Image>();
            }
            MaskPanelImg.gameObject.SetActive(true);
            Color tempColor = MaskPanelImg.color;
            tempColor.a = 0;
            MaskPanelImg.color = tempColor;
            time = begin;
        }

        if (time >= end || time < begin)
        {
            isFadingOut = false;
            time = -1f;
            if (setPassive)
            {
                MaskPanelImg.gameObject.SetActive(false);
            }
            return;
        }
        if (time < end)
        {
            time += Time.deltaTime;
            Color tempColor = MaskPanelImg.color;
            // Opacity rises linearly: with begin 0, end 1 and time 0.25 the alpha is 0.25.
            tempColor.a = (time - begin) / (end - begin);
            MaskPanelImg.color = tempColor;
        }
    }

    public void fadeOutUpdate()
    {
        isFadingOut = true;
    }

    public void fadeInUpdate()
    {
        isFadingIn = true;
    }
    void Update()
    {
        if (isFadingOut)
        {
            // Both fades run from 0 to 1 second; only fadeIn hides the panel when done.
            fadeOut(0f, 1f, false);
        }
        if (isFadingIn)
        {
            fadeIn(0f, 1f, true);
        }
    }
}

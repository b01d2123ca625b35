/*
 * Shows the bad-ending picture and text chosen by SceneChangingManager.TempBadEnding. On a left
 * click after two seconds it deletes the save and returns to the main menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class BadEndingManager : MonoBehaviour
{
    public Sprite DeadTiredBG;
    public Sprite StarveBG;
    private float time;

    // Start is called before the first frame update
    void Start()
    {
        GameObject.Find("Background").GetComponent<Image>().sprite
            = SingletonMono<SceneChangingManager>.Instance.TempBadEnding == "DeadTired" ? DeadTiredBG : StarveBG;

        GameObject.Find("Text").GetComponent<Text>().text =
            SingletonMono<SceneChangingManager>.Instance.TempBadEnding == "DeadTired"
            ? "你因为出现疑似症状\n并表现重症\n被送往隔离医治"
            : "你因为长时间未进食\n头晕目眩\n不省人事";
    }

    // Update is called once per frame
    void Update()
    {
        time += Time.deltaTime;
        if (time > 2 && Input.GetMouseButtonDown(0))
        {
            GameInfo.deleteSaveData();
            SingletonMono<SceneChangingManager>.Instance.changeScene("MainMenu");
        }
    }
}

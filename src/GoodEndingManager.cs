/*
 * Shows the job and title for the good ending. The title comes from the first ending-table row
 * whose health, hunger and mood ranges all contain the values in SceneChangingManager.EV. A left
 * click after two seconds deletes the save and returns to the main menu.
 */
using UnityEngine;
using UnityEngine.UI;

//Used to Control the Picture and Text of Good Ending
public class GoodEndingManager : MonoBehaviour
{
    private float time;
    // Start is called before the first frame update
    void Start()
    {
        GameObject.Find("TextJob").GetComponent<Text>().text = SingletonMono<SceneChangingManager>.Instance.TempJob;
        setTitle();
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

    private void setTitle()
    {
        //read CSV
        Csv csv = new Csv(Resources.Load("Table/结局", typeof(TextAsset)) as TextAsset);
        int count = csv.row.Count;

        // Rows are tried in table order and the first match wins; if none matches, TextTitle keeps
        // its scene text.
        for (int i = 0; i < count; i++)
        {
            int id = csv.row[i]["ID"];
            string name = csv.row[i]["结局名称"];
            int Hmin = csv.row[i]["健康值条件范围下限"];
            int Hmax = csv.row[i]["健康值条件范围上限"];
            int Fmin = csv.row[i]["饥饿度条件范围下限"];
            int Fmax = csv.row[i]["饥饿度条件范围上限"];
            int Mmin = csv.row[i]["心情值条件范围下限"];
            int Mmax = csv.row[i]["心情值条件范围上限"];

            int health = SingletonMono<SceneChangingManager>.Instance.EV.health;
            int hungry = SingletonMono<SceneChangingManager>.Instance.EV.hungry;
            int mood = SingletonMono<SceneChangingManager>.Instance.EV.mood;

            // Bounds are inclusive: with Hmin 60 and Hmax 100, health of both 60 and 100 matches.
            if (Hmin <= health && health <= Hmax 
                && Fmin <= hungry && hungry <= Fmax
                && Mmin <= mood && mood <= Mmax)
            {
                GameObject.Find("TextTitle").GetComponent<Text>().text = name;
                //Choose this end
                return;
            }
        }
    }
}

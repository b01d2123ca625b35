using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Set the cell's height of Grid Layout Group. 
/// </summary>
public class MiddleGridLayoutManagement : MonoBehaviour
{
    private void Awake()
    {
        //set first        
        float AchievementGridHeight = Screen.height * 1080f / Screen.width;
        Vector2 size = this.GetComponent<GridLayoutGroup>().cellSize;
        float ratio = (AchievementGridHeight - 998.4f) / 3 / AchievementGridHeight + 0.001f;

        size.y = AchievementGridHeight * ratio;
        this.GetComponent<GridLayoutGroup>().cellSize = size;

    }

    void Update()
    {
       
    }
}

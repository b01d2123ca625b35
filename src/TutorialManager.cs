/*
 * Steps through tutorial images one click at a time; Start doesn't set the first sprite. With
 * three images, two clicks show the second and third, and the third click resets and returns to
 * the "main" menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialManager : MonoBehaviour
{
    public Sprite[] images;
    private int count;
    private int index;

    void Start()
    {
        count = images.Length;
        index = 0;
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            index++;
            if (index == count)
            {
                index = 0;
                SingletonMono<MenuManager>.Instance.changeMenu("main");
                return;
            }
            GetComponent<Image>().sprite = images[index];
        }
    }
}

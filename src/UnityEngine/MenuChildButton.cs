/*
 * Builds a grid of buttons from a prototype under a container and lays them out in rows. It shows
 * or hides the whole grid through a CanvasGroup and switches the sprite on the container's parent.
 * The constructor sizes the grid and starts it hidden. Init then binds each button, top to bottom
 * and left to right, to one activity, which either runs at once in the easy mode or goes to the
 * ask window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UnityEngine
{
    /// <summary>
    /// 自动封装菜单的按钮
    /// </summary>
    public class MenuChildButton:IEnumerable<Button>
    {
        //存储Button
        public List<List<Button>> table;
        //自身父级
        public RectTransform self;
        public Vector2 parentSize;
        /// <summary>
        /// 菜单自动接管，自动设置为GameObject，按钮的数量，以及左右按钮，上下排序
        /// </summary>
        /// <param name="self">按钮的父级</param>
        /// <param name="parent">菜单的父级</param>
        /// <param name="gameObject">提供按钮的原型</param>
        /// <param name="count">按钮数量</param>
        /// <param name="width">可选左右按钮</param>
        public MenuChildButton(Transform self,Transform parent,GameObject gameObject,int count,int width=3)
        {
            // A negative count returns before table and canvasGroup are set; a count of 0 gives an
            // empty grid.
            if (count < 0)
                return;
            // Rows are rounded up: 7 buttons at width 3 give 3 rows and 9 buttons, and Init later
            // blanks the two spare ones.
            int rows;
            if (count % width == 0)
                rows = count / width;
            else
                rows = count / width + 1;
            table = new List<List<Button>>();
            for (int i = 0; i < rows; i++)
            {
                table.Add(new List<Button>());
                for (int j = 0; j < width; j++)
                    table[i].Add(UnityEngine.Object.Instantiate(gameObject).GetComponent<Button>());
            }
            foreach (var row in table)
                foreach (var button in row)
                    button.transform.SetParent(self);
            //自动设置以使得按钮适应
            RectTransform childRect = gameObject.GetComponent<RectTransform>();
            this.self= self.GetComponent<RectTransform>();
            // The grid keeps the container's width and takes the prototype's height once per row.
            SetSize(this.self.sizeDelta.x, childRect.sizeDelta.y * rows);
            if (!self.GetComponent<CanvasGroup>())
                canvasGroup = self.gameObject.AddComponent<CanvasGroup>();
            else
                canvasGroup = self.GetComponent<CanvasGroup>();
            // Setting IsHide needs canvasGroup to be assigned first and reads an Image and an
            // EventButtonObject from the container's parent.
            IsHide = true;
            RectTransform parentR = parent.GetComponent<RectTransform>();
            parentSize = parentR.sizeDelta;
        }

        public void SetSize(float width,float height)
        {
            int hCount = 0;
            foreach(var row in table)
            {
                int wCount = 0;
                foreach (var button in row)
                {
                    RectTransform box = button.GetComponent<RectTransform>();
                    // Column j of n sits at anchor and pivot j/(n-1). With three columns these are
                    // 0, 0.5 and 1, so the outer buttons sit against the edges and the middle one
                    // is centred. A single column is centred too.
                    float x = row.Count > 1 ? wCount * (1.0f / (row.Count - 1)) : 0.5f;
                    box.anchorMin = new Vector2(x, 0);
                    box.anchorMax = new Vector2(x, 0);
                    box.pivot = new Vector2(x, 0);
                    // Row 0 is placed lowest, 25 units above the bottom, and each later row sits
                    // one row height higher.
                    box.anchoredPosition = new Vector2(0, hCount * (height/table.Count)+25);
                    box.sizeDelta = new Vector2(width / row.Count, height/table.Count);
                    wCount++;
                }
                hCount++;
            }
            // Reversing after layout puts the top row first, so enumeration and Init run from the
            // top down.
            table.Reverse();
        }

        public delegate void Hide(MenuChildButton menu);
        public event Hide OnHide;
        //显隐控制
        private bool isHide;

        public bool IsHide
        {
            get
            {
                return isHide;
            }
            set
            {
                isHide = value;
                if (isHide)
                {
                    canvasGroup.alpha = 0f;
                    canvasGroup.interactable = false;
                    canvasGroup.blocksRaycasts = false;
                    
                }
                else
                {
                    canvasGroup.alpha = 1f;
                    canvasGroup.interactable = true;
                    canvasGroup.blocksRaycasts = true;
                }
                Image image = self.parent.GetComponent<Image>();
                EventButtonObject eventButtonObject = self.parent.GetComponent<EventButtonObject>();
                // A sprite is swapped only when the matching one is set; otherwise the image keeps
                // its current sprite.
                if (isHide && eventButtonObject.normal)
                {
                    image.sprite = eventButtonObject.normal;
                }
                else
                if (!isHide && eventButtonObject.pressed)
                {
                    image.sprite = eventButtonObject.pressed;
                }
            }
        }
        public CanvasGroup canvasGroup;

        public void Init(List<GameEventInfo> infos,AskWindow askWindow)
        {
            int i = 0;
            foreach(var button in this)
            {

                var text = button.gameObject.AddComponent<DynamicButton>().text;
                if (infos.Count > i)
                {
                    // Declaring info inside the loop gives each click handler its own activity
                    // rather than the last one.
                    GameEventInfo info = infos[i];

                    // Difficulty 1 skips the confirmation and calls OnEvent directly; any other
                    // value hands the activity to the ask window.
                    if (GameInfo.difficulty == 1)
                    {
                        button.onClick.AddListener(() =>
                        {
                            info.OnEvent();
                        });
                    }
                    else
                    {
                        button.onClick.AddListener(() =>
                        {
                            askWindow.Info = info;
                        });
                    }
                    // Keeps the button text in step with later coefficient rolls, and
                    // UpdateCoefficient draws the current values once.
                    info.OnCoefficient += (GameEventInfo value) =>
                     {
                         button.GetComponent<DynamicButton>()?.OnUpdate(value);
                     };
                    info.UpdateCoefficient();
                }
                else
                {
                    text.text = "";
                    button.enabled = false;
                }
                i++;
            }
            // Sets the container to a fixed width of 1080 and a height of 150 per row plus 50,
            // replacing the size that SetSize derived.
            self.sizeDelta = new Vector2(1080, table.Count * 150 + 50);
            self.localScale = new Vector3(1, 1, 1);

        }

        public IEnumerator<Button> GetEnumerator()
        {
            foreach (var row in table)
                foreach (var button in row)
                    yield return button;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}

/*
 * Base for the action buttons that each open a submenu of game events. On Start it wires the click
 * handler, spawns a copy of the submenu prefab above the button, and collects from
 * GameInfo.EventInfos the events of its Type, restricted for work, eat and rest to ids the current
 * role allows. When any events match it builds a MenuChildButton over them, and Click shows or
 * hides that menu. Subclasses set Type in Awake, which Unity runs before Start reads it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public abstract class EventButtonObject: MonoBehaviour
{
    public Vector2 position = new Vector2(0, 0);

    public Sprite normal;
    public Sprite pressed;

    public AskWindow askWindow;

    /// <summary>
    /// 按钮组件
    /// </summary>
    [HideInInspector]
    public Button button;

    /// <summary>
    /// 菜单按钮
    /// </summary>
    public MenuChildButton table;
    /// <summary>
    /// 二级菜单
    /// </summary>
    public GameObject menuChild;
    /// <summary>
    /// 按钮组件
    /// </summary>
    public GameObject buttonChild;

    /// <summary>
    /// 按钮信息
    /// </summary>
    [HideInInspector]
    public RectTransform rectTransform;

    /// <summary>
    /// 菜单数据
    /// </summary>
    public List<GameEventInfo> Infos;

    private GameEventInfo.Type type;

    public virtual GameEventInfo.Type Type 
    { get 
        {
            return this.type;
        } 
        set 
        {
            this.type = value;
        }
    }

    //初始化
    protected virtual void Awake()
    {
    }
    //菜单设置
    private void Start()
    {
        button = GetComponent<Button>();
        button.onClick.AddListener(() => { Click(); });
        // rectTransform must be set before CreateMenu, which reads its height.
        rectTransform = GetComponent<RectTransform>();


        // The out argument is the menuChild field itself: Instantiate reads the prefab first, then
        // the field is replaced by the new instance, so later code sees the copy.
        CreateMenu(out menuChild, position);

        Infos = new List<GameEventInfo>();


        foreach (GameEventInfo i in GameInfo.EventInfos)
        {
            if (i.type == Type)
            {
                if (Type == GameEventInfo.Type.work)
                {
                    foreach (int j in GameInfo.Role.WorkIds)
                    {
                        // Only the last three digits of an event id are compared, e.g. id 2005
                        // gives 5 and is kept when the role's WorkIds contain 5.
                        if (i.id % 1000 == j)
                        {
                            Infos.Add(i);
                        }
                    }
                }
                //游戏事件信息
                else if (Type == GameEventInfo.Type.eat)
                {
                    foreach (int j in GameInfo.Role.EatIds)
                    {
                        if (i.id % 1000 == j)
                        {
                            Infos.Add(i);
                        }
                    }
                }
                //游戏事件信息
                else if (Type == GameEventInfo.Type.rest)
                {
                    foreach (int j in GameInfo.Role.RestIds)
                    {
                        if (i.id % 1000 == j)
                        {
                            Infos.Add(i);
                        }
                    }
                }
                else
                {
                    Infos.Add(i);
                }
            }
        }
        //二级菜单生成
        if (Infos.Count > 0)
        {
            this.table = new MenuChildButton(menuChild.transform, transform.parent, buttonChild, Infos.Count, 3);
            table.Init(Infos, askWindow);
        }
    }

    public virtual void Click()
    {
        if (!this)
        {
            return;
        }
        if (table != null)
        {
            table.IsHide = !table.IsHide;
        }
    }

    /// <summary>
    /// 创建菜单的方法
    /// </summary>
    /// <param name="gameObject">菜单</param>
    /// <param name="position">按钮位置</param>
    public void CreateMenu(out GameObject gameObject, Vector2 position)
    {
        gameObject = Instantiate(this.menuChild);
        gameObject.transform.SetParent(transform);
        RectTransform rect = gameObject.GetComponent<RectTransform>();
        rect.anchorMax = position;
        rect.anchorMin = position;
        rect.pivot = position;
        // Anchors and pivot share position, and the menu is offset upward by the button's height.
        rect.anchoredPosition = new Vector2(0, rectTransform.sizeDelta.y);
    }
}

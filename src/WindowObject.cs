/*
 * Base for the dialog windows. Visibility is switched through a CanvasGroup. The confirm button,
 * the cancel button and a click on the window itself raise events that end in the overridable
 * Enter and Cancel handlers.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class WindowObject : MonoBehaviour
{
    public bool isCancel;
    public RectTransform rect;
    public delegate void Change();
    public Image image;
    public Button self;
    public Button enter;
    public Button cancel;
    public Text text;
    public CanvasGroup group;

    public event Change OnEnter;
    public event Change OnCancel;
    public event Change OnIsHide;
    bool isHide;
    /// <summary>
    /// Hiding zeroes alpha and blocks interaction and raycasts, and showing restores all three.
    /// OnIsHide fires on every assignment, even when the value is unchanged.
    /// </summary>
    public virtual bool IsHide { get => isHide;
        set
        {
            isHide = value;
            if (IsHide)
            {
                group.alpha =0;
                group.interactable = false;
                group.blocksRaycasts = false;
            }
            else
            {
                group.alpha = 1;
                group.interactable = true;
                group.blocksRaycasts = true;
            }
           OnIsHide?.Invoke();
        }
    }


    protected virtual void Awake()
    {       
        self = GetComponent<Button>();
        group = GetComponent<CanvasGroup>();
        image = GetComponent<Image>();
        // Every window starts hidden, and OnIsHide handlers that subclasses attach before calling
        // base.Awake already run here.
        IsHide = true;
        enter?.onClick.AddListener(() => { OnEnter?.Invoke(); });
        cancel?.onClick.AddListener(() => { OnCancel?.Invoke(); });
        self.onClick.AddListener(() => { OnCancel?.Invoke(); });
        OnCancel += () => {Cancel(); };
        OnEnter += () => {Enter(); };
    }
    protected virtual void Enter() {    
        IsHide = true;
    }
    protected virtual void Cancel()
    {
        if (isCancel)
        {
           
            IsHide = true;
        }
    }
}

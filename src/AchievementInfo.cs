/*
 * Holds one achievement's table data, decides from the current role whether it can still be earned
 * this run, and shows its description when left-clicked. AchievementManager creates it and calls
 * Init, then initEffective, and clears IsEffective whenever a condition fails.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class AchievementInfo : MonoBehaviour, IPointerClickHandler
{
    int id;
    string m_name;
    string description;
    /// <summary>
    /// Bit mask of allowed roles, as built by AchievementManager.setJobLimit; 0 means any role.
    /// </summary>
    int jobLimit;
    bool isAfterEnd;
    bool isEffective;

    public int ID
	{
		get{
            return id;
		}
	}
    
    public string Name
	{
        get
        {
            return m_name;
        }
	}
    
    public string Description
    {
        get
        {
            return description;
        }
    }

    public int JobLimit
    {
        get
        {
            return jobLimit;
        }
    }

    public bool IsAfterEnd
    {
        get 
        {
            return isAfterEnd;
        }
    }

    public bool IsEffective
    {
        get
        {
            return isEffective;
        }
        set
        {
            isEffective = value;
        }
    }

    public void Init(int id, string name, string description, int jobLimit, bool isAfterEnd)
    {
        this.id = id;
        this.m_name = name;
        this.description = description;
        this.jobLimit = jobLimit;
        this.isAfterEnd = isAfterEnd;

        isEffective = false;
    }

    public void initEffective()
    {
        // Bit (Role.id - 1) must be set in the mask: Role.id 3 tests value 4, and a mask of 12
        // passes because 12 & 4 is 4.
        if ((1 << (GameInfo.Role.id - 1) & jobLimit) == (1 << (GameInfo.Role.id - 1)) || this.JobLimit == 0)
        {
            isEffective = true;
        }
        else
        {
            isEffective = false;
        }
    }

    private void Press()
    {
        SingletonMono<MenuManager>.Instance.showAchievementDescription(description, this.GetComponent<RectTransform>());
    }

    public virtual void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button != PointerEventData.InputButton.Left)
        {
            return;
        }

        this.Press();
    }


}

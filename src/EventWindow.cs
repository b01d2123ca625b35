/*
 * Queues news items and shows the oldest one. Each news value GameInfo announces joins the back of
 * the queue and reveals the window. Confirming, or cancelling when isCancel is set, applies that
 * item's effects, removes it and shows the next one, hiding the window once the queue is empty.
 * Text refreshes run through OnText, which also fires on every visibility change.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EventWindow : WindowObject
{
    public Text title;
    LinkedList<NewsInfo> infos;
    /// <summary>
    /// Reading gives the oldest queued item, or null when the queue is empty; writing never
    /// replaces an item but appends to the back.
    /// </summary>
    public NewsInfo Info { get => infos?.First?.Value; set => infos.AddLast(value); }
    public event Change OnText;
    protected override void Awake()
    {
        infos = new LinkedList<NewsInfo>();
        OnText += () => { UpdateText(); };
        OnIsHide += () => { OnText?.Invoke(); };
        // Values that test false are ignored and never queued.
        GameInfo.OnNewNews += (value) =>
        {
            if (value)
            {
                Info = value;
                IsHide = false;
                OnText?.Invoke();
            }
        };
        base.Awake();
    }
    public void UpdateText()
    {
        if (!IsHide)
        {
            title.text = "";
            text.text = Info.text;
            // Height is 250 units plus the text's preferred height, so 180 units of text gives
            // 430.
            rect.sizeDelta = new Vector2(rect.sizeDelta.x, 250 + text.preferredHeight);
        }

    }
    protected override void Enter()
    {
        if (Info != null)
        {
            Info.newDate = GameInfo.Date;
        
            GameInfo.Health += Info.health;
            GameInfo.Mood += Info.mood;
            GameInfo.Hunger += Info.hunger;

            GameInfo.Money += Info.money;
            GameInfo.Masks += Info.masks;
            GameInfo.Food += Info.food;
            GameInfo.MasksStock += Info.masksStock;
            // The mask price is scaled, not added, and rounded half up: 40 * 1.1 + 0.5 = 44.5,
            // which truncates to 44.
            GameInfo.MasksMoney = (int)(GameInfo.MasksMoney * Info.masksMoney + 0.5f);
            // Game events sharing the target id get their five effects scaled by the target's
            // factors, so food 10 at a factor of 0.5 becomes 5.
            foreach (var item in GameInfo.EventInfos)
            {
                if (item.id == Info.targer.id)
                {
                    item.food = (int)(item.food * Info.targer.food + 0.5f);
                    item.money = (int)(item.money * Info.targer.money + 0.5f);
                    item.mood = (int)(item.mood * Info.targer.mood + 0.5f);
                    item.health = (int)(item.health * Info.targer.health + 0.5f);
                    item.hunger = (int)(item.hunger * Info.targer.hunger + 0.5f);
                }
            }
            // Removing the front item makes Info return the next queued item for the refresh
            // below.
            infos.Remove(Info);
        }
        if (infos.Count == 0)
        {
            IsHide = true;
        }
        OnText?.Invoke();
    }
    protected override void Cancel()
    {
        // Applies the same effects as Enter, but only when the window allows cancelling; otherwise
        // the click does nothing.
        if (isCancel)
        {
            if (Info != null)
            {
                Info.newDate = GameInfo.Date;
                GameInfo.Health += Info.health;
                GameInfo.Mood += Info.mood;
                GameInfo.Hunger += Info.hunger;

                GameInfo.Money += Info.money;
                GameInfo.Masks += Info.masks;
                GameInfo.Food += Info.food;
                GameInfo.MasksStock += Info.masksStock;
                GameInfo.MasksMoney = (int)(GameInfo.MasksMoney * Info.masksMoney + 0.5f);
                foreach (var item in GameInfo.EventInfos)
                {
                    if (item.id == Info.targer.id)
                    {
                        item.food = (int)(item.food * Info.targer.food + 0.5f);
                        item.money = (int)(item.money * Info.targer.money + 0.5f);
                        item.mood = (int)(item.mood * Info.targer.mood + 0.5f);
                        item.health = (int)(item.health * Info.targer.health + 0.5f);
                        item.hunger = (int)(item.hunger * Info.targer.hunger + 0.5f);
                    }
                }
                infos.Remove(Info);
            }
            if (infos.Count == 0)
            {
                IsHide = true;
            }
            OnText?.Invoke();
        }
    }
}

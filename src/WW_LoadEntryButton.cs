/*
 * Save-slot button: setting Entry fills the chapter, name and scene labels at indexes 0, 1 and 2
 * under the first child. A click shows the pressed title and disables the collider until Restore
 * undoes both. Its select handling matches WW_Button's.
 */
using System;
using UnityEngine;

public class WW_LoadEntryButton : WW_Button
{
    public GameObject TitlePressed;
    public GameObject TitleNotPressed;
    public  BoxCollider Box;
    ProfileEntry _entry;

    public ProfileEntry Entry
    {
        get
        {
            return _entry;
        }
        set
        {
            _entry = value;
            transform.GetChild(0).GetChild(2).GetComponent<UILabel>().text = _entry.Scene;
            transform.GetChild(0).GetChild(1).GetComponent<UILabel>().text = _entry.Name;
            transform.GetChild(0).GetChild(0).GetComponent<UILabel>().text = _entry.Chapter;
        }
    }

    void OnEnable()
    {
        // The collider is fetched on each enable, so Restore and the click handler need this
        // object to carry a BoxCollider.
        Box = GetComponent<BoxCollider>();
    }

    void OnClick()
    {
        if (Wisp != null)
        {
            Wisp.DeActivateWisp();
        }
        TitlePressed.SetActive(true);
        TitleNotPressed.SetActive(false);
        WwUIEventHandler.DoAction(name);
        // With the collider off, the entry ignores further pointer clicks; Restore must be called
        // to make it clickable again.
        Box.enabled = false;
        if (PressableEnter != null)
        {
            UICamera.selectedObject = PressableEnter.gameObject;
        }
    }

    void OnSelect(bool isOver)
    {
        if (isOver)
        {
            WwUIEventHandler.CurrentPressable = this;
            WwUIEventHandler.DoAction(name + "Hover");

            if (WW_UIEventListener.Current.ActivePlatform.Equals(WW_UIEventListener.Current.PlatformPhone) && !WW_UIEventListener.Current.ActiveController)
            {
                return;
            }

            SendMessage("OnHover", isOver);
        }

        if (Wisp != null)
        {
            if (isOver)
            {
                Wisp.ActivateWisp();
            }
            else
            {
                Wisp.DeActivateWisp();
            }
        }
    }

    public void Restore()
    {
        Box.enabled = true;
        TitlePressed.SetActive(false);
        TitleNotPressed.SetActive(true);
    }
}

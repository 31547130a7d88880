/*
 * Shows a chapter title image that fades in, holds and fades out before handing off to the linked
 * scene transition. Awake picks the chapter and calls showScareImg, which either jumps to
 * continueOn or starts a fade-in. Update fades in at 0.7 alpha per second, holds 2.5 seconds
 * through waitTime, then fades out at 1.1 per second and calls continueOn. With no chapter
 * requested, a 0.01 second wait skips the fade-in and hold.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class transition_scare : MonoBehaviour
{
    public Material[] materials;
    public Material[] chapterTitle;
    public WW_TransitionScene continueTransition;
    private bool hide;
    private bool show;
    private float waitTime;

    public virtual void Awake()
    {
        // This static flag is used only once: when it is set, it is cleared and chapter 1's title
        // is requested.
        if (NewGameEventHandler.leaveForEvsatix_chapter1Text)
        {
            NewGameEventHandler.leaveForEvsatix_chapter1Text = false;
            WW_TransitionScene.SHOW_CHAPTER = 1;
        }
        showScareImg();
    }

    public virtual void Update()
    {
        // A pending wait takes priority over fading, and when it runs out hide is set, which
        // starts the fade-out on the next frame.
        if (waitTime > 0)
        {
            waitTime -= Time.deltaTime;
            if (!(waitTime > 0))
            {
                waitTime = 0;
                hide = true;
            }
        }
        else
        {
            Color _color;
            if (hide)
            {
                _color = renderer.sharedMaterial.color;
                _color.a = renderer.sharedMaterial.color.a - Time.deltaTime * 1.1f;
                renderer.sharedMaterial.color = _color;
                if (!(renderer.sharedMaterial.color.a > 0))
                {
                    hide = false;
                    continueOn();
                }
            }
            else if (show)
            {
                _color = renderer.sharedMaterial.color;
                _color.a = renderer.sharedMaterial.color.a + Time.deltaTime * 0.7f;
                renderer.sharedMaterial.color = _color;
                if (!(renderer.sharedMaterial.color.a < 1))
                {
                    show = false;
                    waitTime = 2.5f;
                }
            }
        }
    }

    public virtual void showScareImg()
    {
        Debug.Log(":GAME Showing transition image...");
        if (WW_TransitionScene.saveOrLoad != WW_TransitionScene.HIDE_TRANSITION_IMAGE)
        {
            string chapter = SavedData.getChapter();
            Debug.Log(":GAME " + chapter + ">" + chapter.Substring(chapter.Length - 1) + ", " + WW_TransitionScene.SHOW_CHAPTER);
            int chNum;
            // The chapter number is parsed from the last character of the saved chapter string, or
            // is 1 when the save holds "NA".
            if (chapter != "NA")
                chNum = UnityBuiltins.parseInt(chapter.Substring(chapter.Length - 1));
            else
            {
                chNum = 1;
            }
            if (WW_TransitionScene.SHOW_CHAPTER != 0)
            {
                Debug.Log(":GAME Showing chapter #");
                // SHOW_CHAPTER counts from 1, so chapter 1 selects chapterTitle[0]. Resetting it
                // to 0 keeps later transitions from showing the title again.
                renderer.sharedMaterial = chapterTitle[WW_TransitionScene.SHOW_CHAPTER - 1];
                WW_TransitionScene.SHOW_CHAPTER = 0;
            }
            else
            {
                Debug.Log(":GAME Skipping everything, loading game now");
                waitTime = 0.01f;
            }
            Color _color = renderer.sharedMaterial.color;
            _color.a = 0;
            renderer.sharedMaterial.color = _color;
            show = true;
        }
        else
        {
            Debug.Log(":GAME Showing transition image..." + WW_TransitionScene.saveOrLoad);
            continueOn();
        }
    }

    public virtual void continueOn()
    {
        Debug.Log(":GAME continueOn() transition..." + WW_TransitionScene.saveOrLoad);
        continueTransition.transitionNow();
    }
}

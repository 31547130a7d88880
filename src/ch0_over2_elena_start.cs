/*
 * Runs a cutscene with Elena as a chain of steps. perform shows her animation object, hides the
 * player, locks input, unlocks ACHIEVEMENT_10 and arms a two-second timer. Update counts the timer
 * down and then calls whichever step doSomething holds. Each timed step sets timer and doSomething
 * and turns animateNow on; the step it leads to turns animateNow off and starts the next dialog.
 * Steps that play an animation hook AnimationCompleted to begin the next timed wait, and the step
 * that follows clears that hook.
 */
using System;
using UnityEngine;

[Serializable]
public class ch0_over2_elena_start : WW_Game_Action
{
    public tk2dSpriteAnimator elenaAni;

    public GameObject elenaAniObj;

    public TriggerDialog startDialog;

    public float pauseBeforeDialog;

    /// <summary>
    /// Seconds left before doSomething runs. It starts at 2, which is the wait after perform.
    /// </summary>
    public float timer;

    public bool animateNow;

    public Action doSomething;

    public int functionCounter;

    public TriggerDialog elenaDiag1;

    public TriggerDialog elenaDiag2;

    public TriggerDialog elenaDiag3;

    public TriggerDialogFinished telescopeAction;

    public ch0_over2_elena_start()
    {
        timer = 2f;
    }

    public virtual void Update()
    {
        if (animateNow)
        {
            timer -= Time.deltaTime;

            // The step fires on the frame the timer reaches or passes zero. That step must clear
            // animateNow, or Update calls it again on every frame.
            if (!(timer > 0))
            {
                doSomething();
            }
        }
    }

    public override void perform()
    {
        elenaAniObj.SetActive(true);
        Player.disableInputAndCollision(true);
        Player.humanFormObject.renderer.enabled = false;
        SteamManager.UnlockAchievement(SteamStatsAndAchievements.Achievement_ID.ACHIEVEMENT_10.ToString());
        animateNow = true;
        this.doSomething = this.elenaAction1;
    }

    public virtual void elenaAction1()
    {
        animateNow = false;
        elenaDiag1.activateTrigger();
    }

    public virtual void elenaAction2()
    {
        elenaAni.Play("half-sit");

        elenaAni.AnimationCompleted = (animator, clip) => this.elenaAction3();
    }

    public virtual void elenaAction3()
    {
        animateNow = true;
        timer = 2;
        this.doSomething = this.elenaAction4;
    }

    public virtual void elenaAction4()
    {
        animateNow = false;
        elenaAni.AnimationCompleted = null;
        elenaDiag2.activateTrigger();
    }

    public virtual void elenaAction5()
    {
        elenaAni.Play("standup");

        elenaAni.AnimationCompleted = (animator, clip) => this.elenaAction6();
    }

    public virtual void elenaAction6()
    {
        animateNow = true;
        timer = 2;
        this.doSomething = this.elenaAction7;
    }

    public virtual void elenaAction7()
    {
        animateNow = false;
        elenaAni.AnimationCompleted = null;
        elenaDiag3.activateTrigger();
    }

    public virtual void elenaAction8()
    {
        animateNow = true;
        timer = 1;
        this.doSomething = this.elenaAction9;
    }

    public virtual void elenaAction9()
    {
        animateNow = false;
        telescopeAction.dialogFinished();
    }

    public virtual void elenaAction10()
    {
        animateNow = false;
        elenaAniObj.SetActive(false);
        Player.humanFormObject.renderer.enabled = true;
    }
}

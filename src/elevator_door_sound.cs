/*
 * Plays a clank sound on tk2d animation frame events whose info is "clank" and logs an error for
 * any other event info.
 */
using System;
using UnityEngine;

[System.Serializable]
public class elevator_door_sound : MonoBehaviour
{
    private tk2dSpriteAnimator door_ani;
    public AudioSource clankSound;

    public virtual void Start()
    {
        door_ani = GetComponent<tk2dSpriteAnimator>();
        // Assigning here replaces any handler already on the animator rather than adding to it.
        door_ani.AnimationEventTriggered = new Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int>(AnimationEventHandler);
    }

    public virtual void AnimationEventHandler(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNum)
    {
        string info = clip.GetFrame(frameNum).eventInfo;
        Debug.Log("NEW EVENT!" + info);
        if (info == "clank")
            clankSound.Play();
        else
            Debug.LogError("Unknown event:" + info);
    }
}

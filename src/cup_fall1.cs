/*
 * Starts the cup's fall animation by setting the Animator's "falling" flag whenever startFalling
 * is called.
 */
using System;
using UnityEngine;

[System.Serializable]
public class cup_fall1 : MonoBehaviour
{
    public Animator anim;

    public virtual void Awake()
    {
        anim = GetComponent<Animator>();
    }

    public virtual void Update()
    {
    }

    public virtual void startFalling()
    {
        anim.SetBool("falling", true);
    }
}

/*
 * Counts down fifteen seconds of frame time, starting from the value set in the constructor, and
 * quits the application once the count drops below zero.
 */
using System;
using UnityEngine;

[System.Serializable]
public class thank_you_for_playing : MonoBehaviour
{
    private float pauseBeforeEnd;

    public thank_you_for_playing()
    {
        pauseBeforeEnd = 15;
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        pauseBeforeEnd = pauseBeforeEnd - Time.deltaTime;
        if (!(pauseBeforeEnd >= 0))
        {
            Debug.Log("END!");
            Application.Quit();
        }
    }
}

/*
 * Reads saved value 251 at start and turns the garden's scare weather on unless the value is "NA"
 * or "n". scareOn raises leaf emission from 10 to 50, enables the wind, plays the embers and
 * attached audio, and marks the player scared.
 */
using System;
using UnityEngine;

[System.Serializable]
public class weather_garden : MonoBehaviour
{
    public ParticleSystem leaves;
    public ParticleSystem emberPart;
    public GameObject windObject;

    public virtual void Start()
    {
        string[] tempArr;
        tempArr = SavedData.getSavedValue(251);
        if (tempArr[0] == "NA")
        {
            scareOff();
        }
        else if (tempArr[0] == "n")
        {
            scareOff();
        }
        else
        {
            scareOn();
        }
    }

    public virtual void Update()
    {
    }

    public virtual void scareOff()
    {
        leaves.emissionRate = 10;
        windObject.SetActive(false);
        Player.isScared = false;
    }

    public virtual void scareOn()
    {
        scareOn(false);
    }

    public virtual void scareOn(object dontStartRunning)
    {
        leaves.emissionRate = 50;
        windObject.SetActive(true);
        emberPart.Play();
        audio.Play();
        // The argument is untyped, so Boo's truth conversion decides it; the overload with no
        // argument passes false.
        if (!Boo.Lang.Runtime.RuntimeServices.ToBool(dontStartRunning))
        {
            Player.isScared = true;
        }
    }
}

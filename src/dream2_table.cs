/*
 * A component whose Start and Update are both empty, so it has no behavior.
 */
using System;
using UnityEngine;

[System.Serializable]
public class dream2_table : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }
}

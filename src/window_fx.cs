/*
 * Tints the particles colorNight, then simulates a random 2 to 4 seconds before playing so each
 * window starts mid-effect.
 */
using UnityEngine;

[System.Serializable]
public class window_fx : MonoBehaviour
{
    public Color colorNight;

    public virtual void Start()
    {
        ParticleSystem sys;
        sys = GetComponent<ParticleSystem>();
        sys.startColor = colorNight;
        sys.Simulate(2f + Random.Range(0f, 2f), true, true);
        sys.Play(true);
    }

    public virtual void Update()
    {
    }
}

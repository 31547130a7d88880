/*
 * The physical body of a creature: any collision flips the parent creature, and playSound swaps
 * which audio source the linked sound area plays.
 */
using System;
using UnityEngine;

[System.Serializable]
public class CreatureX_obj : MonoBehaviour
{
    public CreatureX creatureParent;
    public AudioSource creatureWalkIdle;
    public AudioSource creatureWalkRun;
    public AudioSource creatureKillElena;
    public AudioSource creatureInsideWall;
    public TriggerSoundArea linkToSoundArea;

    public virtual void OnCollisionEnter(Collision collision)
    {
        creatureParent.flipCreature();
    }

    public virtual void playSound(AudioSource snd)
    {
        // Switches only when the source differs, so repeated calls with the current sound don't
        // restart it.
        if (linkToSoundArea.audioSourceLink != snd)
        {
            linkToSoundArea.audioSourceLink.Stop();
            linkToSoundArea.audioSourceLink = snd;
            linkToSoundArea.soundClips[0] = snd.clip;
            linkToSoundArea.audioSourceLink.Play();
        }
    }
}

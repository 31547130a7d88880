/*
 * Reveals a secret door by clipping its sprite as its transform moves, and records when the
 * opening is complete. doorStartOpening locks input, points the camera at cameraFocus, and starts
 * the animation and the sound. doorOpened then turns on the scene-change trigger, disables the
 * telescope and hides the door. With loaded false, it also returns the camera to the player and
 * unlocks input after 3.5 seconds; loading passes true to skip those waits.
 */
using System;
using UnityEngine;

[Serializable]
public class secret_door_open : MonoBehaviour
{
    public float endX;

    public float startX;

    public float maxDist;

    public tk2dClippedSprite mySprite;

    private bool startAnimating;

    public GameObject cameraFocus;

    public TriggerChangeScene changeSceneLink;

    public TriggerTelescope telescopeLink;

    public bool doorAlreadyOpen;

    public secret_door_open()
    {
        endX = 3.824767f;
        startX = 3.164336f;
        maxDist = endX - startX;
    }

    public virtual void Start()
    {
        mySprite = GetComponent<tk2dClippedSprite>();
    }

    public virtual void LateUpdate()
    {
        if (startAnimating)
        {
            // Fraction of the sprite to show. At x = startX it is 1, at endX it is 0, and midway
            // between them it is about 0.5.
            float shownFraction = (endX - transform.position.x) / maxDist;
            mySprite.ClipRect = new Rect(0, 0, shownFraction, 1);
        }
    }

    public virtual System.Collections.IEnumerator doorStartOpening()
    {
        // If the door is already open, only player input is turned back on and nothing animates.
        if (!doorAlreadyOpen)
        {
            Player.disableInputAndCollision(true);
            yield return new WaitForSeconds(1f);
            MyCamera.objectToFollow = cameraFocus;
            yield return new WaitForSeconds(2f);
            startAnimating = true;
            animation.Play();
            audio.Play();
        }
        else
        {
            Player.disableInputAndCollision(false);
        }
    }

    public virtual void doorOpened()
    {
        StartCoroutine(doorOpened(false));
    }

    public virtual System.Collections.IEnumerator doorOpened(object loaded)
    {
        if (!doorAlreadyOpen)
        {
            Debug.Log("Secret door opening...complete");
            startAnimating = false;
            changeSceneLink.isActive = true;
            telescopeLink.disabledViaSecretDoor = true;
            doorAlreadyOpen = true;
            renderer.enabled = false;

            if (!(bool)loaded)
            {
                yield return new WaitForSeconds(1.5f);
                MyCamera.objectToFollow = Player.activeFormObject;
                yield return new WaitForSeconds(2);
                Player.disableInputAndCollision(false);
            }
        }
    }
}

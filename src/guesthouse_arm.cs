/*
 * Randomizes each arm's animation, position and tilt at start, then mirrors it according to which
 * side the player, or whatever enters its trigger, stands on. adjustRotationAndScale sets the sign
 * of the x scale and tilt from that x position and restores the stored resting height. Entering
 * the trigger then raises the arm 0.32 above that height, and leaving puts it back.
 */
using UnityEngine;

[System.Serializable]
public class guesthouse_arm : MonoBehaviour
{
    public tk2dSpriteAnimator animator;
    private int myRotation;
    private float myYpos;

    public virtual void Start()
    {
        int random_anim_num;
        random_anim_num = Random.Range(0, 4);
        tk2dSpriteAnimationClip clip;
        clip = animator.Library.clips[random_anim_num];
        // Plays one of the first four library clips from a random start time at 9 to 15 frames per
        // second.
        animator.Play(clip, Random.Range(0f, 1f), Random.Range(9, 16));
        Vector3 _position = transform.position;
        _position.x = transform.position.x + Random.Range(-0.2f, 0.2f);
        transform.position = _position;
        _position = transform.position;
        _position.y = transform.position.y - Random.Range(0, 0.04f);
        transform.position = _position;
        // This is the resting height after the random shift; every adjustment resets y to it.
        myYpos = transform.position.y;
        myRotation = Random.Range(15, 35);
        Vector3 _angles = transform.eulerAngles;
        _angles.z = myRotation;
        transform.eulerAngles = _angles;
        adjustRotationAndScale(Player.humanFormObject.gameObject.transform.position.x);
    }

    public virtual void Update()
    {
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        adjustRotationAndScale(other.gameObject.transform.position.x);
        Vector3 _position = transform.position;
        _position.y = myYpos + 0.32f;
        transform.position = _position;
    }

    public virtual void OnTriggerExit(Collider other)
    {
        adjustRotationAndScale(other.gameObject.transform.position.x);
    }

    public virtual void adjustRotationAndScale(float pos)
    {
        Vector3 _scale = gameObject.transform.localScale;
        if (pos < gameObject.transform.position.x)
        {
            _scale.x = 1;
        }
        else
        {
            _scale.x = -1;
        }
        gameObject.transform.localScale = _scale;
        Vector3 _angles = transform.eulerAngles;
        // Example: with myRotation 20, a position to the left gives scale 1 and a 20 degree tilt,
        // while one to the right gives -1 and -20.
        _angles.z = gameObject.transform.localScale.x * myRotation;
        transform.eulerAngles = _angles;
        Vector3 _position = transform.position;
        _position.y = myYpos;
        transform.position = _position;
    }
}

/*
 * Starts each grass sprite on one of the first four clips at a random time and 8 to 11 fps, and
 * mirrors it horizontally about half the time.
 */
using UnityEngine;

[System.Serializable]
public class overworld_grass : MonoBehaviour
{
    public tk2dSpriteAnimator animator;

    public virtual void Start()
    {
        int random_anim_num;
        random_anim_num = Random.Range(0, 4);
        tk2dSpriteAnimationClip clip;
        clip = animator.Library.clips[random_anim_num];
        animator.Play(clip, Random.Range(0f, 1f), Random.Range(8, 12));
        int random_flip;
        random_flip = Random.Range(0, 2);
        if (random_flip <= 0)
        {
            Vector3 _scale = transform.localScale;
            _scale.x = -transform.localScale.x;
            transform.localScale = _scale;
        }
    }

    public virtual void Update()
    {
    }
}

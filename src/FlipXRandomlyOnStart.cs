/*
 * At start, gathers the listed objects plus this one and flips each horizontally with even odds.
 * It uses the tk2d sprite's FlipX when there is one and otherwise negates the x scale.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class FlipXRandomlyOnStart : MonoBehaviour
{
    public GameObject[] goArray;
    public UnityScript.Lang.Array goArrayDynamic;

    public virtual void Start()
    {
        goArrayDynamic = new UnityScript.Lang.Array((System.Collections.IEnumerable)goArray);
        goArrayDynamic.Add(gameObject);
        for (int i = 0; i < goArrayDynamic.length; i++)
        {
            // Integer Random.Range excludes the upper bound, so this picks 0 or 1 and flips half
            // the time.
            if (Random.Range(0, 2) >= 1)
            {
                GameObject goCheck = goArrayDynamic[i] as GameObject;
                tk2dSprite tk2d = goCheck.GetComponent<tk2dSprite>();
                if (tk2d)
                {
                    tk2d.FlipX = true;
                }
                else
                {
                    Vector3 _scale = goCheck.transform.localScale;
                    _scale.x = -goCheck.transform.localScale.x;
                    goCheck.transform.localScale = _scale;
                }
            }
        }
    }

    public virtual void Update()
    {
    }
}

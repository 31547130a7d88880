/*
 * Fades a creature's sprite in as it nears this trigger's object and moves it between a visible
 * layer and its normal layer on entry and exit. Each update turns the distance into alpha by
 * dividing it by sensitivityRadius, then caps the result at 0.8. The distance is measured along x,
 * along y, or in the plane. On exit, alpha goes back to 1.
 */
using System;
using UnityEngine;

[System.Serializable]
public class CreatureXTriggerShine : CreatureXTrigger
{
    public bool horizontalOnly;
    public bool verticalOnly;

    public CreatureXTriggerShine() {}

    public override void Awake()
    {
        base.Awake();
        if (verticalOnly)
        {
            // In vertical mode the radius becomes half the object's local y scale, so alpha falls
            // to 0 at that distance above or below it.
            sensitivityRadius = gameObject.transform.localScale.y / 2;
        }
    }

    public override void creatureTriggerUpdate(CreatureX creature)
    {
        float distance = 0;
        if (horizontalOnly)
        {
            distance = Mathf.Abs(gameObject.transform.position.x - creature.creatureObj.transform.position.x);
        }
        else if (verticalOnly)
        {
            distance = Mathf.Abs(gameObject.transform.position.y - creature.creatureObj.transform.position.y);
        }
        else
        {
            distance = Vector2.Distance(gameObject.transform.position, creature.creatureObj.transform.position);
        }
        
        // Example: distance 1 with radius 4 gives 0.75, and distance 0 gives 1, which is cut to
        // 0.8 below. Beyond the radius, alpha goes below 0.
        float alpha = 1 - (distance / sensitivityRadius);
        if (!(alpha <= 0.8f)) alpha = 0.8f;
        Color _color = creature.creatureSprite.color;
        _color.a = alpha;
        creature.creatureSprite.color = _color;
    }

    public override void creatureTriggerEnter(CreatureX creature)
    {
        Debug.Log(":MONSTER ENTER: CreatureXTriggerShine");
        creature.creatureObj.layer = LayerMask.NameToLayer("CreatureXVisible");
    }

    public override void creatureTriggerExit(CreatureX creature)
    {
        Debug.Log(":MONSTER EXIT: CreatureXTriggerShine");
        Color _color = creature.creatureSprite.color;
        _color.a = 1;
        creature.creatureSprite.color = _color;
        creature.creatureObj.layer = LayerMask.NameToLayer("CreatureX");
    }
}

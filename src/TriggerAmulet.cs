using System;
using UnityEngine;

/// <summary>
/// Zone around a character who wears an amulet: while the player is inside, the amulet glows
/// (Player.crntGlowStrength), stronger the nearer she is. It is tested even while input is off.
/// </summary>
[Serializable]
public class TriggerAmulet : TriggerBasic
{
	public float glowStrength = 1;
	
	public override bool triggerEnter() {
		bool entered = base.triggerEnter();
		float near = 1 - Vector2.Distance(transform.position, Player.activeFormObject.transform.position) / Mathf.Max(sensitivityRadius, sensitivityX);
		Player.crntGlowStrength = Mathf.Max(Player.crntGlowStrength, glowStrength * Mathf.Clamp01(near));
		return entered;
	}
}

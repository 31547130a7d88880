/// <summary>
/// The niche of a window, where the ghost's capsule is changed; it keeps the capsule's normal
/// size, which the wall crack restores.
/// </summary>
public static class WindowEntrenchedSpace
{
	public static float origCapsColliderRadius = 0.32f;
	public static float origCapsColliderHeight = 1.21f;
}

using UnityEngine;

/// <summary>
/// On the game camera: the game's sounds are heard at the sound effects volume of the settings.
/// </summary>
public class ListenerVolume : MonoBehaviour
{
    void Start()
    {
        AdjustSfx();
    }

    public void AdjustSfx()
    {
        AudioListener.volume = SavedSettings.SfxValue;
    }
}

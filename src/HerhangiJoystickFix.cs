/// <summary>
/// Keeps a button held in the menu from reaching the game: game input is off from leaving the
/// menu until the next game scene is set up, where WW_initScene turns it back on.
/// </summary>
public static class HerhangiJoystickFix
{
    public static void DisableInput()
    {
        SetInput(false);
    }

    public static void EnableInput()
    {
        SetInput(true);
    }

    private static void SetInput(bool isOn)
    {
        HandlePlayerInput.IgnoreGameUserInput(!isOn);
        HandlePlayerInput.cancelForces();
        // From the menu no HandlePlayerInput exists yet; the first game scene creates it.
        if (HandlePlayerInput.Current)
        {
            HandlePlayerInput.Current.VirtualController.SetActive(isOn);
        }
    }
}

/// <summary>
/// These are depth values per layer. The enum order is not depth order, so compare values and not
/// declaration order.
/// </summary>
public static class WW_ZOrder
{
    public enum Z
    {
        /// <summary>
        /// NONE has no layer, and getZ turns it into about 1234567.9.
        /// </summary>
        NONE = 1234567890,
        TEXT_BACK = 1000,
        //general
        BACKGROUND = 990,

        //background
        BACKGROUND_CLOSETOWALL = 980, //for special objects the main players shadow should be on
        BACKGROUND_TORCHES = 960,
        BACKGROUND_INTERACTIVE = 950,
        BACKGROUND_LADDERS = 940,
        BACKGROUND_MOVABLES = 930,
        BACKGROUND_ITEMS = 920,
        GHOSTS = 800,


        //player
        PLAYER = 700,
        PLAYER_GHOST = 710,
        PLAYER_GHOST_2DLIGHT = -500,
        PLAYER_COVERHUMANONLY = 720,
        PLAYER_HUMAN = 770,
        POSSESS_ITEM = 780, // a ghost leaving a possessed item, behind the human
        FRONT_OF_PLAYER = 690,
        _7 = 690, // a stair rail in front of the player
        _8 = 780, // a stair rail behind the player

        //foreground
        FRONT_SPRITE = -6000,
        TEXT_MID = -6300,
        FOW = -6400,

        //gui and sysopen
        TEXT_FRONT = -6500,
        PUZZLE_INTERFACE = -7000,

        //scene
        CAMERA = -11000,
        NEW_CAMERA_FOLLOW = -11000, // the camera's depth while it follows the player

    }

    /// <summary>
    /// Scales by 1/1000: BACKGROUND 990 gives 0.99, and CAMERA -11000 gives -11.
    /// </summary>
    public static float getZ(Z val)
    {
        float result = (int)val;
        result /= 1000;
        return result;
    } 
}

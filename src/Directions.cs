/// <summary>
/// The axis HerhangiGestureManager judges a swipe on.
/// </summary>
public enum Directions
{
    Horizontal,
    Vertical
}

public enum SwipeDirection
{
    Right,
    Left,
    Up,
    Down
}

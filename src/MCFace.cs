/// <summary>
/// Six axis directions plus None, which holds the zero value.
/// </summary>
public enum MCFace
{
    None = 0,
    Up = 1,
    Down = 2,
    East = 3,
    West = 4,
    North = 5,
    South = 6
}

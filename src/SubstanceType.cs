/// <summary>
/// Level piece kinds; Program gives Straight and DownStraight a road.
/// </summary>
public enum SubstanceType
{
    Straight,
    LeftTurn,
    RightTurn,
    DownStraight,
}

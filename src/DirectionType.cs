/// <summary>
/// The way a character or a seat faces on the map grid, in the numbering of Ghost.Direction:
/// Front is +x, Right +y, Back1 -x and Left -y.
/// </summary>
public enum DirectionType
{
	Front = 0,
	Right = 1,
	Back1 = 2,
	Left = 3,
}

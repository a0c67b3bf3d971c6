/// <summary>
/// Six axis directions, numbered 0 to 5, used for tangent lookups.
/// </summary>
public enum CardinalTangent
{
	Up = 0,
	Down = 1,
	Left = 2,
	Right = 3,
	Forward = 4,
	Back = 5
}

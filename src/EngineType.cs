/// <summary>
/// Engine by position: sx and dx are the outer left and right engines, m1 to m4 the engines by
/// number from the left.
/// </summary>
public enum EngineType
{
	sx,
	dx,
	m1,
	m2,
	m3,
	m4
}

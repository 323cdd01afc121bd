/// <summary>
/// Which way SpinWheels turns a wheel, and about which axis.
/// </summary>
public enum SpinDirection
{
	forwards,
	backwards
}

public enum SpinAxis
{
	x,
	y,
	z
}

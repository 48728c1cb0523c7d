/// <summary>
/// Immutable pair of integer x and y coordinates set by the constructor.
/// </summary>
public class FieldItemLocation
{
	private int _x;

	private int _y;

	public int x
	{
		get
		{
			return _x;
		}
	}

	public int y
	{
		get
		{
			return _y;
		}
	}

	public FieldItemLocation(int x, int y)
	{
		_x = x;
		_y = y;
	}
}

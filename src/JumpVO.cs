/// <summary>
/// Holds a jump's position, horizontal and vertical speeds, and a byte type code.
/// </summary>
public class JumpVO
{
	public JumpVO(float x, float y, float vx, float vy, byte type)
	{
		this.x = x;
		this.y = y;
		this.vx = vx;
		this.vy = vy;
		this.type = type;
	}

	public float x;

	public float y;

	public float vx;

	public float vy;

	public byte type;
}

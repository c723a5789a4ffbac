namespace Proto
{
	/// <summary>
	/// Base of the messages and records; each declares its own read/write.
	/// </summary>
	public class BaseProto
	{
	}
}

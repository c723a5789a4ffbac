namespace Proto
{
	/// <summary>
	/// The code a reply carries: 0 is success, any other value is an error code of
	/// SysErrorCodeVo.
	/// </summary>
	public enum ErrorCode
	{
		SUCCEED = 0,
	}
}

namespace com.u3d.bases.interfaces {

/// <summary>
/// An object that ObjectPoolMgr hands out again after it is put back.
/// </summary>
public interface IPoolable {

	/// <summary>
	/// Runs on every handout, to clear what the previous user left.
	/// </summary>
	void getBefore();
}

}

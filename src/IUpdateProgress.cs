/// <summary>
/// Told how a long load goes: the share done so far, then the end. The level implements it to
/// follow the loading of the world.
/// </summary>
public interface IUpdateProgress
{
	/// <summary>
	/// The share loaded so far, 0..1.
	/// </summary>
	void UpdateProgress(float progress);

	/// <summary>
	/// Everything is loaded.
	/// </summary>
	void Completed();
}

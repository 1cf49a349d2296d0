using System.IO;

/// <summary>
/// The game's file access, in one place so each platform can route it: here plain System.IO on
/// local paths (the cached house-ad image under Application.persistentDataPath).
/// </summary>
public class IOAccess
{
	public static bool FileExists(string path)
	{
		return File.Exists(path);
	}

	/// <summary>
	/// Creates the file, or overwrites it, with these bytes; the folder is made if it is missing.
	/// </summary>
	public static void WriteAllBytes(string path, byte[] bytes)
	{
		string dir = Path.GetDirectoryName(path);
		if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
		File.WriteAllBytes(path, bytes);
	}
}

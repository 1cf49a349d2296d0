using System.Globalization;

/// <summary>
/// Version and build numbers of this build. The save keeps VersionCode to detect an update, and
/// the remote "REQUIRED_VERSION" is compared with it through VersionToNumber.
/// </summary>
public class DynamicBuildCode
{
	public const string VersionCode = "1.0.0";

	public const string BuildCode = "100";

	public const string NativeBuildCode = "100";

	/// <summary>
	/// "major.minor.patch" as one comparable number: "2.1.3" gives 2*10000 + 1*100 + 3 = 20103.
	/// Missing parts count as 0 ("2.1" gives 20100); each part is read up to its first non-digit
	/// ("1.2b" reads 1.2) and kept below 100 so it cannot spill into the part above. Parts after
	/// the third are ignored. Null, empty or unreadable text gives 0.
	/// </summary>
	public static int VersionToNumber(string version)
	{
		if (string.IsNullOrEmpty(version))
		{
			return 0;
		}

		string[] parts = version.Trim().Split('.');
		int number = 0;
		int weight = 10000;
		for (int i = 0; i < 3; i++)
		{
			int value = 0;
			if (i < parts.Length)
			{
				string digits = string.Empty;
				foreach (char c in parts[i].Trim())
				{
					if (c < '0' || c > '9') break;
					digits += c;
				}
				if (digits.Length > 2)
				{
					value = 99;
				}
				else if (digits.Length > 0)
				{
					value = int.Parse(digits, NumberStyles.None, CultureInfo.InvariantCulture);
				}
			}
			number += value * weight;
			weight /= 100;
		}
		return number;
	}
}

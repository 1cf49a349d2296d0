/// <summary>
/// Turns one semicolon-separated record into an airport waypoint. Parse reads fields 1 to 9,
/// ignores field 0, sets Type to "X", shortens long names and builds a uid from the ident and
/// coordinates.
/// </summary>
public class RW_Airport : RW_Waypoint
{
	public static RW_Airport Parse(string Value)
	{
		RW_Airport airport = new RW_Airport();
		// A record with fewer than ten fields throws IndexOutOfRangeException.
		string[] fields = Value.Split(';');
		airport.Ident = fields[1];
		airport.Type = "X";
		airport.Name = fields[2];
		airport.Latitude = float.Parse(fields[3], Master.SysCulture);
		airport.Longitude = float.Parse(fields[4], Master.SysCulture);
		airport.Continent = fields[5];
		airport.Country = fields[6];
		airport.City = fields[7];
		airport.Orientation = float.Parse(fields[8], Master.SysCulture);
		airport.Lenght = float.Parse(fields[9], Master.SysCulture);
		// Each shortening step runs only while the name is still over 35 characters, so later
		// replacements are skipped once an earlier one is enough.
		if (airport.Name.Length > 35)
		{
			airport.Name = airport.Name.Replace(" - ", "-");
		}
		if (airport.Name.Length > 35)
		{
			airport.Name = airport.Name.Replace(" / ", "/");
		}
		if (airport.Name.Length > 35)
		{
			airport.Name = airport.Name.Replace(" Airport", string.Empty);
		}
		// Longitude comes before Latitude here, each converted with default float-to-string
		// formatting.
		airport.uid = "WPX" + airport.Ident + airport.Longitude + "X" + airport.Latitude;
		return airport;
	}

	public string MenuDescription
	{
		get
		{
			return (this.Ident + " " + this.City + " " + this.Country).ToUpper();
		}
	}

	public override string ToString()
	{
		return string.Format("[RW_Airport {0} {1} {5} {6} {7} {2} {3} {4}]", new object[]
		{
			this.uid,
			this.Ident,
			this.Name,
			this.Latitude,
			this.Longitude,
			this.Continent,
			this.Country,
			this.City
		});
	}

	public string Name = string.Empty;

	public string Continent = string.Empty;

	public string Country = string.Empty;

	public string City = string.Empty;

	public float Lenght;

	public float Orientation;

	public bool IsActive;

	public RW_Weather CurrentWeather;
}

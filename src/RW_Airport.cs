public class RW_Airport : RW_Waypoint
{
	public static RW_Airport Parse(string Value)
	{
		RW_Airport rw_Airport = new RW_Airport();
		string[] array = Value.Split(new char[]
		{
			';'
		});
		// Field 0 is skipped; a line with fewer than ten semicolon-separated fields throws
		// IndexOutOfRangeException.
		rw_Airport.Ident = array[1];
		rw_Airport.Type = "X";
		rw_Airport.Name = array[2];
		rw_Airport.Latitude = float.Parse(array[3], Master.SysCulture);
		rw_Airport.Longitude = float.Parse(array[4], Master.SysCulture);
		rw_Airport.Continent = array[5];
		rw_Airport.Country = array[6];
		rw_Airport.City = array[7];
		rw_Airport.Orientation = float.Parse(array[8], Master.SysCulture);
		rw_Airport.Lenght = float.Parse(array[9], Master.SysCulture);
		// Each shortening step runs only while the name still exceeds 35 characters, so milder
		// edits are tried first; the result can still be longer than 35.
		if (rw_Airport.Name.Length > 35)
		{
			rw_Airport.Name = rw_Airport.Name.Replace(" - ", "-");
		}
		if (rw_Airport.Name.Length > 35)
		{
			rw_Airport.Name = rw_Airport.Name.Replace(" / ", "/");
		}
		if (rw_Airport.Name.Length > 35)
		{
			rw_Airport.Name = rw_Airport.Name.Replace(" Airport", string.Empty);
		}
		// Numbers are concatenated with the current culture, not Master.SysCulture, so the uid
		// text can vary by locale.
		rw_Airport.uid = string.Concat(new object[]
		{
			"WPX",
			rw_Airport.Ident,
			rw_Airport.Longitude,
			"X",
			rw_Airport.Latitude
		});
		return rw_Airport;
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
		// Placeholders are reordered so continent, country and city print before name and
		// coordinates.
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

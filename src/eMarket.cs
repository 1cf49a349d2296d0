/// <summary>
/// The store the build is published on. Master lower-cases the name into service URLs, so the
/// names are part of those URLs.
/// </summary>
public enum eMarket
{
	GOOGLE,
	APPLE,
	AMAZON,
	MAC,
	WIN
}

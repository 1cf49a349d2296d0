/// <summary>
/// The aircraft view; fromFreeFlight tells whether it was opened from the flight simulator.
/// </summary>
public class MenuViewAircraft : MenuView {

	public static bool fromFreeFlight = false;
}

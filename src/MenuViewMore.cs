/// <summary>
/// The more-games view of the full version: the view to go back to and the product it was opened for.
/// </summary>
public class MenuViewMore : MenuView {

	public static string SourceMenu = "Home";
	public static int ProductID = 0;
}

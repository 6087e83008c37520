/// <summary>
/// The interface texts.
/// </summary>
public class lang
{
	public string but_play = "Play";
	public string but_stop = "Stop";
	public string but_tim = "Timer";
	/// <summary>
	/// NavigationTests expects these exact texts on the start-up labels, so a change here needs
	/// matching test strings.
	/// </summary>
	public string but_rec = "Recipes";
	public string but_fav = "Favourites";
	public string fav = "Favourites";
	public string but_back = "Back";
	public string add_to_fav_but = "Add to favourites";
}

/*
 * Runs the player through Play.Run and checks favs, stored as name|chapter|recipe; entries, and
 * the favourites list drawn from it. The second argument of Play.Run is the favs value a run
 * starts with.
 */
using Xunit;

public class FavouriteTests
{
	[Fact]
	public void StarsAddEachRecipeOnce()
	{
		// Two stars on the first Pancakes row, then the star on Omelette's page at sv3/4; Pancakes
		// is still stored only once.
		string o = Play.Run("click my_grid/0\nclick my_grid2/0/1\nclick my_grid2/0/4\nclick my_grid2/1\nclick sv3/4\nprefs\nshow star_ring\nshow fav\n");
		Assert.Contains("favs=Pancakes|1|1;Omelette|1|2;\n", o);
		Assert.Contains("star_ring @(0, 0, 0) AudioSource playing", o);
		Assert.Contains("Animation star_fadein", o);
	}

	[Fact]
	public void TheFavouritesListSkipsMalformedEntries()
	{
		// The entry junk has no fields and gets no row, so two rows are drawn, in stored order.
		string o = Play.Run("click fav\nshow title2\nshow my_grid2\nshow ANI\nshow Camera\n", "Pea soup|2|2;junk;Pancakes|1|1;");
		Assert.Contains("title2 @(0, 0, 0) UILabel \"Favourites\"", o);
		Assert.Contains("but2(Clone) @(0, -120, 0) but but_num=2 chapter=2", o);
		Assert.Contains("2 @(0, -120, 0) UILabel \"Pea soup\"", o);
		// Pancakes|1|1 loads its picture as 01/img/01, and Pea soup|2|2 as 02/img/02.
		Assert.Contains("3 @(0, -220, 0) UI2DSprite 01/img/01", o);
		Assert.Contains("8 @(3.71, -217.43, 0) rem_script dir=\"1\" num=\"1\"", o);
		Assert.Equal(2, o.Split("but2(Clone)").Length - 1);
		Assert.Contains("Animation 1to2", o);
		Assert.Contains("back_but_mode=1", o);
		Assert.Contains("Animation 3to2", Play.Run("click my_grid/0\nclick my_grid2/0\nclick fav\nshow ANI\n", "Pancakes|1|1;"));
	}

	[Fact]
	public void AFavouriteOpensItsRecipe()
	{
		string o = Play.Run("click fav\nclick my_grid2/0\nshow title3\nshow sv3\n", "Pea soup|2|2;");
		Assert.Contains("title3 @(0, 0, 0) UILabel \"Pea soup\"", o);
		Assert.Contains("label_h(Clone) @(1.15, 0.75, 0) UILabel \"Pea soup\"", o);
	}

	[Fact]
	public void RemovingAFavouriteRedrawsTheListWithTheRightPictures()
	{
		// Removing the first row writes favs back without the junk entry as well.
		string o = Play.Run("click fav\nclick my_grid2/0/8\nprefs\nshow my_grid2\n", "Pancakes|1|1;junk;Omelette|1|2;Pea soup|2|2;");
		Assert.Contains("favs=Omelette|1|2;Pea soup|2|2;\n", o);
		Assert.Contains("3 @(0, -120, 0) UI2DSprite 01/img/02", o);
		Assert.Contains("3 @(0, -220, 0) UI2DSprite 02/img/02", o);
		Assert.Equal(2, o.Split("but2(Clone)").Length - 1);
		// A remove button whose num matches no entry leaves favs unchanged.
		string absent = Play.Run("click fav\nset my_grid2/0/8 num 9\nclick my_grid2/0/8\nprefs\nshow my_grid2\n", "Pancakes|1|1;");
		Assert.Contains("favs=Pancakes|1|1;\n", absent);
		Assert.Contains("rem_script dir=\"1\" num=\"9\"", absent);
	}

	[Fact]
	public void TheSixthClickClearsTheStoredData()
	{
		// Five clicks leave favs in place and the sixth clears it, so only the first prefs prints
		// it.
		string o = Play.Run("click clear_mem\nclick clear_mem\nclick clear_mem\nclick clear_mem\nclick clear_mem\nprefs\nclick clear_mem\nprefs\n", "Pancakes|1|1;");
		Assert.Equal(1, o.Split("favs=Pancakes|1|1;").Length - 1);
	}
}

/*
 * Runs the player through Play.Run from the start screen to a chapter list, a recipe page and
 * back, checking what show prints: labels, positions, pictures and the clip ANI last played. Clip
 * names go screen to screen, 1 the start, 2 a chapter list, 3 a recipe page, and the Camera's
 * back_but_mode follows them. Play.Resources builds a resources folder from a config line, and its
 * path is Play.Run's third argument.
 */
using System.IO;
using Xunit;

public class NavigationTests
{
	[Fact]
	public void StartUpShowsConfigChaptersAndTexts()
	{
		string o = Play.Run("show title\nshow b_bar\nshow icon_rating\nshow my_grid\nshow l_rec\nshow l_fav\nshow l_tim\nshow start_btn\nshow a_but_back0\nshow a_but_back\n");
		Assert.Contains("title @(0, 0, 0) UILabel \"Recipes\"", o);
		Assert.Contains("b_bar @(0, 0, 0)\n", o);
		Assert.Contains("icon_rating @(0, 0, 0) UISprite fill=1 color=(1, 1, 1, 1)", o);
		Assert.Contains("but(Clone) @(-605, -107, 0) UI2DSprite img/01 100x100 color=(1, 1, 1, 1) but but_num=1 chapter=0", o);
		Assert.Contains("but(Clone) @(-605, -207, 0) UI2DSprite img/02 100x100 color=(1, 1, 1, 1) but but_num=2 chapter=0", o);
		Assert.Contains("0 @(-605, -207, 0) UILabel \"Soups\"", o);
		foreach (string label in new[] { "l_rec @(0, 0, 0) UILabel \"Recipes\"", "l_fav @(0, 0, 0) UILabel \"Favourites\"", "l_tim @(0, 0, 0) UILabel \"Timer\"", "start_btn @(0, 0, 0) UILabel \"Play\"" })
			Assert.Contains(label, o);
		// Each back button's Back label is its child 0, printed one level in with two spaces, so
		// the string occurs twice.
		Assert.Equal(2, o.Split("  0 @(0, 0, 0) UILabel \"Back\"").Length - 1);
	}

	[Fact]
	public void BannerMovesTheBarAndAnUnknownColourGivesBlackIcons()
	{
		string o = Play.Run("show b_bar\nshow icon_support\nshow title\n", resources: Play.Resources("purple;My book;x;banner"));
		Assert.Contains("b_bar @(0, 0.172, 0)", o);
		Assert.Contains("icon_support @(0, 0, 0) UISprite fill=1 color=(0, 0, 0, 1)", o);
		Assert.Contains("UILabel \"My book\"", o);
	}

	[Fact]
	public void OpeningAChapterListsItsRecipes()
	{
		// my_grid/1 is the second chapter button; its label Soups becomes title2 and its recipes
		// fill my_grid2, the first row at y -120 and each next one 100 lower.
		string o = Play.Run("click my_grid/1\nshow title2\nshow my_grid2\nshow ANI\nshow Camera\n");
		Assert.Contains("title2 @(0, 0, 0) UILabel \"Soups\"", o);
		Assert.Contains("2 @(0, -220, 0) UILabel \"Pea soup\"", o);
		Assert.Contains("3 @(0, -220, 0) UI2DSprite 02/img/02", o);
		Assert.Contains("7 @(0, -220, 0) star_script _name=\"Pea soup\" dir=2 num=2 point=0 UI2DSprite star1", o);
		Assert.Contains("but2(Clone) @(0, -120, 0) but but_num=1 chapter=2", o);
		Assert.Contains("Animation 1to2", o);
		Assert.Contains("back_but_mode=1", o);
	}

	[Fact]
	public void OpeningARecipeRendersItsPage()
	{
		// Opening Omelette and then Pancakes leaves only Pancakes on the page: the second opening
		// replaces the first page's five clones.
		string o = Play.Run("click my_grid/0\nclick my_grid2/1\nclick my_grid2/0\nshow title3\nshow sv3\nshow ANI\nshow Camera\n");
		string page = o.Substring(o.IndexOf("sv3 @"));
		Assert.Contains("title3 @(0, 0, 0) UILabel \"Pancakes\"", o);
		Assert.Contains("label_h(Clone) @(1.15, 0.75, 0) UILabel \"Pancakes\"", page);
		Assert.Contains("label_text(Clone) @(1.15, 0.583, 0) UILabel \"Whisk two eggs", page);
		Assert.Contains("img_e(Clone) @(-199, 110, 0) UI2DSprite 01/img/01 400x300", page);
		Assert.Contains("UILabel \"Fry thin rounds in a hot buttered pan,\\na minute on each side.\"", page);
		Assert.Contains("but3(Clone) @(1.65, -1.172, 0) star_script _name=\"Pancakes\" dir=1 num=1", page);
		Assert.DoesNotContain("Omelette", page);
		Assert.Equal(5, page.Split("(Clone)").Length - 1);
		Assert.Contains("Animation 2to3", o);
		Assert.Contains("back_but_mode=2", o);
		string resources = Play.Resources("blue;Recipes");
		// The trailing space and the tab around the line break are dropped; the \r stays, since
		// show escapes only \n.
		File.WriteAllText(Path.Combine(resources, "01", "01.html"), "<p>Whisk two eggs \r\n\tand milk.</p>\r\n<img src=\"img/01.png\">");
		Play.Picture(Path.Combine(resources, "01", "img", "01.png"), 300, 400);
		// With 300 and 400 given to Play.Picture the picture shows 400x533: scaled to a width of
		// 400, 400 * 400 / 300 rounds down to 533.
		page = Play.Run("click my_grid/0\nclick my_grid2/0\nshow sv3\n", null, resources);
		Assert.Contains("UILabel \"Whisk two eggs\r\\nand milk.\"", page);
		Assert.Contains("UI2DSprite 01/img/01 400x533", page);
	}

	[Fact]
	public void BackFromARecipeReturnsToTheList()
	{
		// a_but_back's but component keeps but_num 0, so its click goes back one screen.
		string o = Play.Run("click my_grid/0\nclick my_grid2/0\nclick a_but_back\nshow ANI\nshow Camera\nshow rec\n");
		Assert.Contains("ANI @(0, 0, 0) Animation 3to2", o);
		Assert.Contains("back_but_mode=1", o);
		Assert.Contains("_type=\"but_rec\" R=2", o);
	}

	[Fact]
	public void TheRecipesButtonGoesToTheStart()
	{
		string fromList = Play.Run("click my_grid/0\nclick rec\nshow ANI\nshow rec\n");
		Assert.Contains("ANI @(0, 0, 0) Animation 2to1", fromList);
		Assert.Contains("rec @(0, 0, 0) but_menu pressed=true _type=\"but_rec\" R=1", fromList);
		// a_but_back0 is a but_menu set to but_rec, so from a recipe page it goes all the way to
		// the start.
		string fromPage = Play.Run("click my_grid/0\nclick my_grid2/0\nclick a_but_back0\nshow ANI\n");
		Assert.Contains("ANI @(0, 0, 0) Animation 3to1", fromPage);
	}

	[Fact]
	public void EscapeGoesBackOneScreenOrQuits()
	{
		// Each key command holds Escape for a single frame, so each Escape goes back one screen.
		string o = Play.Run("click my_grid/0\nkey Escape\nshow ANI\nshow Camera\nclick my_grid/0\nclick my_grid2/0\nkey Escape\nshow ANI\n");
		Assert.Contains("Animation 2to1", o);
		Assert.Contains("back_but_mode=-1", o);
		Assert.EndsWith("ANI @(0, 0, 0) Animation 3to2\n", o);
		// On the start screen Escape quits, so the run stops before show title prints anything.
		Assert.DoesNotContain("title @", Play.Run("key Escape\nshow title\n"));
	}
}

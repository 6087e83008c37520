/*
 * Clicks the web picture with a good file URL and then a bad one, checking the sprite each time. A
 * tall image is scaled to a width of 400.
 */
using System;
using System.IO;
using Xunit;

public class WebPictureTests
{
	[Fact]
	public void ClickingLoadsThePictureFromTheUrl()
	{
		string picture = new Uri(Path.Combine(AppContext.BaseDirectory, "Resources", "02", "img", "01.png")).AbsoluteUri;
		string o = Play.Run("set wwwimg url " + picture + "\nclick wwwimg\nshow wwwimg\nset wwwimg url file:///nowhere/picture.png\nclick wwwimg\nshow wwwimg\n");
		Assert.Contains("WWW Error: ", o);
		// The failed load prints an error and keeps showing the earlier 400x300 picture.
		Assert.Equal(2, o.Split("wwwimg @(0, 0, 0) UI2DSprite " + picture + " 400x300").Length - 1);
		string tall = Path.Combine(Path.GetTempPath(), "tall.png");
		Play.Picture(tall, 300, 400);
		// A 300x400 image scaled to width 400 gives 400 × 400 / 300 ≈ 533 for its height.
		Assert.Contains(" 400x533", Play.Run("set wwwimg url " + new Uri(tall).AbsoluteUri + "\nclick wwwimg\nshow wwwimg\n"));
	}
}

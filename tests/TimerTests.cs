/*
 * Checks the timer panel by driving the player with scripted commands through Play.Run and
 * searching the printed scene dump. Commands type digits into the three fields, turn the dial by
 * dragging, click the buttons, advance time and send animation events. Each test then looks for
 * the exact state lines it expects, such as labels, the wheel's seconds, sprites and the ring
 * sound.
 */
using Xunit;

public class TimerTests
{
	[Fact]
	public void TheTimerButtonOpensAndClosesThePanel()
	{
		// Opening the timer after rec and fav have been clicked leaves both of those menu buttons
		// unpressed. A second click on tim fades the panel out.
		string o = Play.Run("click rec\nclick fav\nclick tim\nshow timer_bar\nshow rec\nshow fav\nclick tim\nshow timer_bar\n");
		Assert.Contains("timer_bar @(0, 0, 0) Animation timer_fadein", o);
		Assert.Contains("rec @(0, 0, 0) but_menu pressed=false", o);
		Assert.Contains("fav @(0, 0, 0) but_menu pressed=false", o);
		Assert.Contains("timer_bar @(0, 0, 0) Animation timer_fadeout", o);
	}

	[Fact]
	public void ATypedTimeCarriesOverAndStopsAt99Hours()
	{
		// An entry of 125 in the seconds field carries over to 00:02:05. The expected _sec is that
		// total plus one, so 125 + 1 = 126.
		string o = Play.Run("type timer_text3 125\nshow timer_bar\n");
		Assert.Contains("timer_text1 @(0, 0, 0) UILabel \"00\" color=(1, 1, 1, 1) UIInput \"00\"", o);
		Assert.Contains("timer_text2 @(0, 0, 0) UILabel \"02\" color=(1, 1, 1, 1) UIInput \"02\"", o);
		Assert.Contains("timer_text3 @(0, 0, 0) UILabel \"05\" color=(1, 1, 1, 1) UIInput \"05\"", o);
		Assert.Contains("wheel_script _sec=126 start=false camera=Camera l_tim=l_tim part_time=0.35", o);
		// 75 minutes carries over to 01:15, giving 4500 + 1 = 4501 seconds. 150 hours stops at 99
		// hours, giving 99 × 3600 + 1 = 356401.
		o = Play.Run("type timer_text2 75\nshow timer_bar\n");
		Assert.Contains("timer_text1 @(0, 0, 0) UILabel \"01\"", o);
		Assert.Contains("timer_text2 @(0, 0, 0) UILabel \"15\"", o);
		Assert.Contains("_sec=4501 ", o);
		Assert.Contains("_sec=356401 ", Play.Run("type timer_text1 150\nshow wheel\n"));
	}

	[Fact]
	public void TurningTheDialSetsTheTime()
	{
		// The first short drag turns the dial to 14.286 s, which shows as 14 seconds. The reverse
		// drag must not go below zero. The drag near (790, 590) also leaves zero, so "_sec=0 "
		// appears twice.
		string o = Play.Run("drag 450 300\ndrag 449.2404 291.3176\nshow timer_bar\ndrag 450 300\ndrag 449.2404 308.6824\nshow wheel\ndrag 790 590\ndrag 790 580\nshow wheel\n");
		Assert.Contains("wheel_script _sec=14.286 ", o);
		Assert.Contains("timer_text3 @(0, 0, 0) UILabel \"14\" color=(1, 1, 1, 1) UIInput \"14\"", o);
		Assert.Contains("timer_text2 @(0, 0, 0) UILabel \"00\" color=(1, 1, 1, 1) UIInput \"00\"", o);
		Assert.DoesNotContain("_sec=-", o);
		Assert.Equal(2, o.Split("wheel_script _sec=0 ").Length - 1);
		// Once the timer is running, the same turn starting from 5 s gives 5.8 rather than 14.286.
		string running = Play.Run("type timer_text3 5\nclick start_btn\ndrag 450 300\ndrag 449.2404 291.3176\nshow wheel\n");
		Assert.Contains("wheel_script _sec=5.8 start=true", running);
	}

	[Fact]
	public void StartAndStop()
	{
		string o = Play.Run("type timer_text3 5\nclick start_btn\nshow timer_bar\nclick start_btn\nshow timer_bar\nshow ring\nshow l_tim\n");
		// The last timer_bar dump marks the split: before it is the started state, and from it
		// onward is the stopped state.
		string started = o.Substring(0, o.LastIndexOf("timer_bar @"));
		string stopped = o.Substring(o.LastIndexOf("timer_bar @"));
		Assert.Equal(3, started.Split("BoxCollider off timer_text_script").Length - 1);
		Assert.Contains("start_btn @(0, 0, 0) UILabel \"Stop\"", started);
		Assert.Contains("wheel2 @(0, 0, 0) UISprite fill=1 color=(1, 1, 1, 1) Animation wheel_fadein", started);
		Assert.Contains("start=true", started);
		Assert.Equal(3, stopped.Split("BoxCollider on timer_text_script").Length - 1);
		Assert.Contains("start_btn @(0, 0, 0) UILabel \"Play\"", stopped);
		Assert.Contains("wheel2 @(0, 0, 0) scale=(0.8, 0.8, 0.8)", stopped);
		Assert.Contains("start=false", stopped);
		Assert.Contains("ring @(0, 0, 0) AudioSource stopped", stopped);
		Assert.Contains("l_tim @(0, 0, 0) UILabel \"Timer\"", stopped);
	}

	[Fact]
	public void TheCountdownRingsAtZeroAndOpensThePanel()
	{
		// After 1.2 s of a 3 s countdown, the ring is still silent. The extra 4 s passes zero,
		// which starts the ring, reopens the panel and resets the seconds field.
		string o = Play.Run("type timer_text3 3\nclick start_btn\nwait 1.2\nshow wheel2\nshow l_tim\nshow ring\nwait 4\nshow ring\nshow timer_bar\nshow tim\n");
		Assert.Contains("wheel2 @(0, 0, 0) UISprite fill=0.7 ", o);
		Assert.Contains("l_tim @(0, 0, 0) UILabel \"00:00:03\"", o);
		Assert.Contains("ring @(0, 0, 0) AudioSource stopped", o);
		Assert.Contains("ring @(0, 0, 0) AudioSource playing", o);
		Assert.Contains("timer_bar @(0, 0, 0) Animation timer_fadein", o);
		Assert.Contains("timer_text3 @(0, 0, 0) UILabel \"00\"", o);
		Assert.Contains("tim @(0, 0, 0) but_menu pressed=true", o);
	}

	[Fact]
	public void AnimationEventsSetThePageDepth()
	{
		string o = Play.Run("send timer_bar f2\nshow sv3\nsend timer_bar f1\nshow sv3\n");
		// Both dumps must appear next to each other and in this order, so f2 sets depth 2 and f1
		// sets it back to 0.
		Assert.Contains("sv3 @(0, 0, 0) UIPanel depth=2\nsv3 @(0, 0, 0) UIPanel depth=0\n", o);
	}
}

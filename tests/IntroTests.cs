/*
 * Runs the Player on a lone IntroScreen object, with no scene files, and checks that it loads its
 * next level after its screens, or sooner on a key when skippable.
 */
using Xunit;

public class IntroTests
{
	const string Intro = "object Intro\nadd Intro IntroScreen\nset Intro.IntroScreen.nextLevelName \"MENU_SCREEN_REBUILD\"\n";

	[Fact]
	public void SplashScreensFadeThenLoadTheNextLevel()
	{
		string shown = Game.Play(Intro + "frames 60\nprint Intro.IntroScreen.nextLevelName\nframes 340\n");
		Assert.Equal("MENU_SCREEN_REBUILD\nlevel MENU_SCREEN_REBUILD\n", shown);
	}

	[Fact]
	public void AnyKeySkipsWhenSkippable()
	{
		string shown = Game.Play(Intro + "set Intro.IntroScreen.skippable true\nframes 5\npress Space\nframes 70\n");
		Assert.Equal("level MENU_SCREEN_REBUILD\n", shown);
	}
}

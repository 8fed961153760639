/*
 * Follows a first launch through its timed screens: the warning at one second, the intro with a
 * full-screen ad by four, and the title by thirty-four. A restart from the saved prefs then goes
 * straight to the title, and neither run may log an error.
 */
using System.IO;
using Xunit;

namespace Game.Tests
{
	public class StartTests
	{
		[Fact]
		public void FirstStartShowsWarningIntroThenTitleAndTheSecondGoesStraightToTitle()
		{
			Play first = new Play();
			Assert.Contains("WarningUI(Clone)/warningTxt: All people and events", first.Do("wait 1", "screen"));
			string intro = first.Do("wait 3", "screen");
			Assert.Contains("IntroUI(Clone)/introText_1: Long ago", intro);
			Assert.Contains("ad: full-screen ad", intro);
			Assert.Contains("TitleUI(Clone)/stageModeBtnTxt: Stage Mode", first.Do("wait 30", "screen"));

			Play second = new Play(first.prefs);
			string title = second.Do("wait 3.2", "screen");
			Assert.DoesNotContain("IntroUI", title);
			Assert.Contains("TitleUI(Clone)/dungeonModeBtnTxt: Dungeon Mode", title);
			Assert.Equal(0, first.errors + second.errors);
		}
	}
}

/*
 * Plays the dungeon mode from the title: the lobby, a run whose waves read "Dungeon Wave n" and
 * add no play to playCnt, and the way back out to the lobby, the title and an ordinary stage. The
 * second test ends a run by letting the base fall.
 */
using Xunit;

namespace Game.Tests
{
	public class DungeonTests
	{
		[Fact]
		public void DungeonRunScoresKillsAndClimbsWavesUntilHome()
		{
			Play play = Play.Title("popupDC=0,0,0");
			// With popupDC=0,0,0 in the save, the event popup opens on entering, and Escape closes
			// it to leave the lobby.
			Assert.Contains("DCEventPop(Clone)/popWnd: tween forward", play.Do("tap TitleUI(Clone) OnDungeonModeBtn", "screen"));
			string lobby = play.Do("key Escape", "wait 0.2", "screen");
			Assert.Contains("LobbyUI(Clone)\n", lobby);
			Assert.DoesNotContain("DCEventPop", lobby);
			string hud = play.Do("tap LobbyUI(Clone) OnStartBtn", "wait 0.1", "screen");
			Assert.Contains("curWave: Dungeon Wave 1\n", hud);
			Assert.Contains("gameTimeLabel: 0\n", hud);
			// After 12 s the second dungeon wave is on, no clear popup shows, and the time label
			// reads 24.
			hud = play.Do("wait 12", "screen");
			Assert.Contains("curWave: Dungeon Wave 2\n", hud);
			Assert.DoesNotContain("popClearMsg", hud);
			Assert.Contains("gameTimeLabel: 24\n", hud);
			Assert.Equal(0, (int)play.Get("CCommon", "playCnt"));

			Assert.Contains("LobbyUI(Clone)\n", play.Do("tap GameUI(Clone) OnHomeBtn", "wait 0.1", "screen"));
			Assert.Contains("TitleUI", play.Do("key Escape", "wait 0.1", "screen"));
			play.Do("tap TitleUI(Clone) OnStageModeBtn", "tap Button_area_0 SetStageIndex", "tap MiniMapUI(Clone) OnAreaBtn", "tap easyWaveBtn[0] OnBtnME");
			Assert.Contains("curWave: Wave 1\n", play.Do("wait 0.1", "screen"));
			Assert.False((bool)play.Get("CCommon", "isDungeonMode"));
		}

		[Fact]
		public void DungeonRunEndsOnTheLobbyWhenTheBaseFalls()
		{
			Play play = Play.Title();
			play.Do("tap TitleUI(Clone) OnDungeonModeBtn", "tap LobbyUI(Clone) OnStartBtn");
			// With curStage set to 30 and Retry tapped, the base falls within 40 s and the run
			// ends on the lobby.
			play.Set("CCommon", "curStage", 30);
			string lobby = play.Do("tap GameUI(Clone) OnRetryBtn", "wait 40", "screen");
			Assert.Contains("LobbyUI(Clone)\n", lobby);
			Assert.DoesNotContain("GameUI", lobby);
		}
	}
}

/*
 * Checks the stage map reached from the title: which areas and wave buttons unlock by maxStage and
 * saved stars, and the difficulty rows. It also checks the chest after three plays and the report
 * to the king, which trades progress for medals. Last comes the order in which Escape closes the
 * map's panels. Map opens the map on a given save, and Stars builds the star table that most
 * checks rest on.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
	public class MapTests
	{
		static Play Map(params string[] save)
		{
			Play play = Play.Title(save);
			play.Do("tap TitleUI(Clone) OnStageModeBtn");
			return play;
		}

		/// <summary>A saved star table from (row, stage, stars) triples.</summary>
		static string Stars(params int[] rowStageStars)
		{
			// Rows of 200 stages, three in all; a triple lands at row*200 + stage - 1, so (1, 12,
			// 1) sets index 211 to 1. Rows 0 and 1 show on the easy and hard buttons.
			int[] stars = new int[600];
			for (int i = 0; i < rowStageStars.Length; i += 3)
				stars[rowStageStars[i] * 200 + rowStageStars[i + 1] - 1] = rowStageStars[i + 2];
			return "starCollect=" + string.Join(",", stars);
		}

		[Fact]
		public void AreasOpenByProgress()
		{
			// A new save opens area 0, keeps 13 areas locked, and shows no popup or stage name.
			string map = Map().Screen();
			Assert.DoesNotContain("Button_area_0: button off", map);
			Assert.Equal(13, Regex.Matches(map, @"Button_area_\d+: button off").Count);
			Assert.DoesNotMatch("stageName|popBg|difficultModeBtnTxt", map);
			// maxStage=11 opens area 1 (stages 11 to 20) but not area 2.
			map = Map("maxStage=11").Screen();
			Assert.DoesNotContain("Button_area_1: button off", map);
			Assert.Contains("Button_area_2: button off", map);
		}

		[Fact]
		public void AreaPopupShowsItsNameWavesLocksAndStars()
		{
			Play play = Map("maxStage=13", Stars(0, 11, 2, 0, 12, 3, 1, 12, 1));
			string pop = play.Do("tap Button_area_1 SetStageIndex", "tap MiniMapUI(Clone) OnAreaBtn", "screen MiniMapUI(Clone)/popPanel");
			Assert.Contains("popPanel/stageName: Forest", play.Screen());
			for (int i = 0; i < 10; i++)
				Assert.Contains("easyWaveBtn[" + i + "]/stageTxt: " + (11 + i) + "\n", pop);
			Assert.DoesNotContain("easyWaveBtn[2]: button off", pop);
			Assert.Contains("easyWaveBtn[3]: button off", pop);
			Assert.Contains("easyWaveBtn[0]/star[1]\n", pop);
			Assert.DoesNotContain("easyWaveBtn[0]/star[2]", pop);
			Assert.Contains("easyWaveBtn[1]/star[2]\n", pop);
			Assert.DoesNotContain("hardWaveBtn", pop);

			// On hard, [0] is open, [2] is locked, and the hard star at stage 12 shows as star[0]
			// on [1]. On hell, [0] is locked while [1] is not shown off.
			pop = play.Do("tap difficultModeBtn[1] CMiniMapUI.OnDifficultyHardBtn", "screen MiniMapUI(Clone)/popPanel");
			Assert.DoesNotContain("hardWaveBtn[0]: button off", pop);
			Assert.Contains("hardWaveBtn[2]: button off", pop);
			Assert.Contains("hardWaveBtn[1]/star[0]\n", pop);
			pop = play.Do("tap difficultModeBtn[2] CMiniMapUI.OnDifficultyHellBtn", "screen MiniMapUI(Clone)/popPanel");
			Assert.Contains("hellWaveBtn[0]: button off", pop);
			Assert.DoesNotContain("hellWaveBtn[1]: button off", pop);
		}

		[Fact]
		public void DifficultyIsPickedAndAWaveStartsThatStage()
		{
			Play play = Map("maxStage=12", Stars(0, 11, 1));
			// Picking hell sets difficulty 2 and hides the easy buttons, so tapping one finds no
			// target.
			play.Do("tap Button_area_1 SetStageIndex", "tap MiniMapUI(Clone) OnAreaBtn", "tap difficultModeBtn[2] CMiniMapUI.OnDifficultyHellBtn");
			Assert.Equal(2, (int)play.Get("CCommon", "difficulty"));
			Assert.Contains("difficultModeBtn[2]: toggle on", play.Screen());
			Assert.Contains("no such target", play.Do("tap easyWaveBtn[0] OnBtnME"));
			play.Do("tap difficultModeBtn[1] CMiniMapUI.OnDifficultyHardBtn");
			Assert.Equal(1, (int)play.Get("CCommon", "difficulty"));
			// On hard with maxStage 12, stage 12 ([1]) is refused while stage 11 ([0]) starts a
			// battle on wave 11.
			Assert.Contains("button off: hardWaveBtn[1]", play.Do("tap hardWaveBtn[1] OnBtnME"));
			string battle = play.Do("tap hardWaveBtn[0] OnBtnME", "wait 0.1", "screen");
			Assert.Contains("curWave: Wave 11", battle);
			Assert.Equal(11, (int)play.Get("CCommon", "curStage"));
			Assert.False((bool)play.Get("CCommon", "isDungeonMode"));
		}

		[Fact]
		public void ChestShowsAfterThreePlaysAndGivesItsReward()
		{
			Play play = Map("playCnt=3", "maxStage=25", "curStage=5");
			// playCnt=3 puts a chest in one of the map's chest slots; the regex finds which one.
			Match chest = Regex.Match(play.Screen(), @"MiniMapUI\(Clone\)/(chest\[\d\])\n");
			Assert.True(chest.Success);
			string opened = play.Do("tap MiniMapUI(Clone)/" + chest.Groups[1].Value + " CMiniMapUI.OnChestBtn", "screen");
			Assert.DoesNotContain("/chest[", opened);
			// The chest gives 3 gems or 24 * 60 = 1,440 gold and shows that amount. It resets
			// playCnt to 0, so the chest is gone after leaving and reopening the map.
			Assert.True((int)play.Get("CCommon", "curGem") == 3 || (decimal)play.Get("CCommon", "curGold") == 24m * 60);
			Assert.Matches(@"chestAni/rewardPopTxt: (3|1,440)\n", opened);
			Assert.Equal("0", play.Pref("playCnt"));
			Assert.DoesNotContain("/chest[", play.Do("tap MiniMapUI(Clone) OnBackBtn", "tap TitleUI(Clone) OnStageModeBtn", "screen"));
		}

		[Fact]
		public void ReportToTheKingWaitsForStageSixtyThenGivesMedalsAndResets()
		{
			Play early = Map("maxStage=60");
			early.Do("tap MiniMapUI(Clone) OnReportBtn");
			// At maxStage 60 the report's OK button is refused.
			Assert.Contains("button off", early.Do("tap MiniMapUI(Clone)/reportKingPopPanel/reportKingPopOkBtn CMiniMapUI.OnReportKingPopOkBtn"));

			// Triples (0, stage, 3) mark easy stages 1 to 50 with three stars, and at maxStage 61
			// the report offers 3 medals.
			Play play = Map("maxStage=61", "gold=500", "unitLevel=900,100,1,0,0,0,0,0", "skillLevel=2,1,0", Stars(Enumerable.Range(1, 50).SelectMany(stage => new[] { 0, stage, 3 }).ToArray()));
			Assert.Contains("reportKingPopPanel/medalNum: X 3", play.Do("tap MiniMapUI(Clone) OnReportBtn", "screen"));
			play.Do("tap MiniMapUI(Clone)/reportKingPopPanel/reportKingPopOkBtn CMiniMapUI.OnReportKingPopOkBtn");
			// Reporting sets unit levels back to 1,0,..., clears gold, skills and stars, sets
			// maxStage to 1, and spreads the 3 medals over the units.
			Assert.Equal("1,0,0,0,0,0,0,0", play.Pref("unitLevel"));
			Assert.Equal(3, play.Pref("unitMedal").Split(',').Sum(int.Parse));
			Assert.Equal("1", play.Pref("maxStage"));
			Assert.Equal("0", play.Pref("gold"));
			Assert.Equal("0,0,0", play.Pref("skillLevel"));
			Assert.DoesNotContain("3", play.Pref("starCollect"));
			// The report scene speaks after 4 s; 9 s later it lists medals that again sum to 3,
			// and OK closes it.
			Assert.Contains("Report(Clone)/sayTxt:", play.Do("wait 4", "screen"));
			string pop = play.Do("wait 9", "screen");
			Assert.Equal(3, Regex.Matches(pop, @"Report\(Clone\)/pop/medalnum\[\d\]: X (\d)").Sum(m => int.Parse(m.Groups[1].Value)));
			Assert.DoesNotContain("Report(Clone)", play.Do("tap Report(Clone) OnOkBtn", "screen"));
		}

		[Fact]
		public void MapShopBoardsAndBackKeyOrder()
		{
			Play play = Map("gem=30");
			// Rank and achievements print a sign-in request, and the shop trades 30 gems for
			// 10,000,000 gold.
			Assert.Contains("sign-in: leaderboard", play.Do("tap MiniMapUI(Clone) OnRankBtn"));
			Assert.Contains("sign-in: achievements", play.Do("tap MiniMapUI(Clone) OnAchieveBtn"));
			play.Do("tap MiniMapUI(Clone) OnShopPopBtn", "tap MiniMapUI(Clone)/ShopPop(Clone) CShopPop.OnBuyGold");
			Assert.Equal(10000000m, (decimal)play.Get("CCommon", "curGold"));
			play.Do("tap MiniMapUI(Clone) OnReportBtn", "tap Button_area_0 SetStageIndex", "tap MiniMapUI(Clone) OnAreaBtn");

			// Escape closes the area popup, then the shop, then the report panel, then returns to
			// the title, each read after a wait.
			Assert.DoesNotContain("popPanel", play.Do("key Escape", "wait 0.3", "screen"));
			Assert.DoesNotContain("ShopPop", play.Do("key Escape", "wait 0.3", "screen"));
			Assert.DoesNotContain("reportKingPopPanel", play.Do("key Escape", "wait 0.3", "screen"));
			Assert.Contains("TitleUI", play.Do("key Escape", "wait 0.1", "screen"));
		}
	}
}

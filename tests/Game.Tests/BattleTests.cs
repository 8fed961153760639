/*
 * Drives whole battles through the Play harness, which reaches a stage from the title and the map.
 * Each test starts a new player from a save of "key=value" lines, types commands such as tap,
 * wait, pointer and screen, and checks the printed screen, static game fields read by reflection,
 * and the prefs file. A tap names a target and a handler. A refused tap prints "button off: ..."
 * and an absent target prints "no such target". Most screen reads follow a short "wait 0.1" after
 * a tap or Set.
 */
using Xunit;

namespace Game.Tests
{
	public class BattleTests
	{
		/// <summary>
		/// Reads the static CCommon.unitList and indexes it; the result is dynamic, so members such
		/// as level are looked up at run time.
		/// </summary>
		static dynamic Unit(Play play, int i)
		{
			return play.Get("CCommon", "unitList")[i];
		}

		[Fact]
		public void HudShowsStageOneFigures()
		{
			// The save's gem=7 shows on the HUD as curTicket: 7; gold starts at 0 and meat at its
			// maximum of 10.
			string hud = Play.Battle(1, "gem=7").Screen();
			foreach (string shown in new[] { "curWave: Wave 1", "curTicket: 7", "curGold: 0", "curMeat: 10", "maxMeat: 10", "meatCoolTimeGauge: slider 1.00", "gameTimeLabel: 00:00", "NewWaveEft(Clone)/wave: Wave 1" })
				Assert.Contains(shown, hud);
			// No reward text and no sixth upgrade slot may show; the five upgrades sit in slots
			// [0] to [4].
			Assert.DoesNotMatch("rewardTxt|upgBtnListSlot\\[5\\]/", hud);
		}

		[Fact]
		public void SummonSpendsMeatAndStartsTheCooldownAndMeatRefills()
		{
			Play play = Play.Battle(1);
			// A summon costs 2 meat (10 becomes 8) and removes the help text for making a unit.
			play.Do("tap CUnitBtn#0 OnBtnMe");
			Assert.Equal(8, (int)play.Get("CCommon", "curMeat"));
			Assert.DoesNotContain("helpCreateUnitTxt", play.Screen());
			// A second tap 0.1 s later meets the cooldown: it is refused and meat stays at 8.
			Assert.Contains("button off: CUnitBtn#0", play.Do("wait 0.1", "tap CUnitBtn#0 OnBtnMe"));
			Assert.Equal(8, (int)play.Get("CCommon", "curMeat"));
			// After 1.6 s one meat has come back (9) and the cooldown gauge is full; 5 s more
			// refill meat to 10.
			play.Do("wait 1.6");
			Assert.Equal(9, (int)play.Get("CCommon", "curMeat"));
			Assert.Contains("coolTimeGauge: slider 1.00", play.Screen("GameUI(Clone)/unitUiGrid"));
			play.Do("wait 5");
			Assert.Equal(10, (int)play.Get("CCommon", "curMeat"));

			// With 1 meat, fewer than the 2 a summon costs, the tap is refused and nothing is
			// spent.
			play.Set("CCommon", "curMeat", 1);
			Assert.Contains("button off: CUnitBtn#0", play.Do("wait 0.1", "tap CUnitBtn#0 OnBtnMe"));
			Assert.Equal(1, (int)play.Get("CCommon", "curMeat"));
		}

		[Fact]
		public void UnitLevelsByOneTenAndAHundred()
		{
			Play play = Play.Battle(1, "gold=1000000");
			// With 1,000,000 gold, one level (1 to 2) costs 200, leaving 999,800.
			play.Do("tap CUnitBtn#0/upBtn CUnitBtn.OnUpgradeBtn", "wait 0.1");
			Assert.Equal(2, (int)Unit(play, 0).level);
			Assert.Equal(999800m, (decimal)play.Get("CCommon", "curGold"));
			// Ten more levels (2 to 12) cost 999,800 - 996,800 = 3,000.
			play.Do("tap CUnitBtn#0/upgrade10Btn CUnitBtn.OnUpgrade10Btn", "wait 0.1");
			Assert.Equal(12, (int)Unit(play, 0).level);
			Assert.Equal(996800m, (decimal)play.Get("CCommon", "curGold"));
			// A hundred more (12 to 112) cost 996,800 - 866,800 = 130,000; the level is saved in
			// the first of eight unitLevel slots.
			play.Do("tap CUnitBtn#0/upgrade100Btn CUnitBtn.OnUpgrade100Btn", "wait 0.1");
			Assert.Equal(112, (int)Unit(play, 0).level);
			Assert.Equal(866800m, (decimal)play.Get("CCommon", "curGold"));
			Assert.Equal("112,0,0,0,0,0,0,0", play.Pref("unitLevel"));
			Assert.Contains("LV.112", play.Screen("GameUI(Clone)/unitUiGrid"));
			// After 5.1 s the ten-level button is gone, so tapping it finds no target.
			Assert.Contains("no such target", play.Do("wait 5.1", "tap CUnitBtn#0/upgrade10Btn CUnitBtn.OnUpgrade10Btn"));
		}

		[Fact]
		public void EachUpgradeRaisesItsFigure()
		{
			Play play = Play.Battle(1, "gold=5000");
			// The upgrades in slot order; upgradeLevel is saved in this order, so later saves put
			// BaseUp at index 3 and BowTower at index 4.
			foreach (string upgrade in new[] { "FoodSpeed", "MaxFood", "GainGold", "BaseUp", "BowTower" })
				play.Do("tap GameUI(Clone) OnUpgrade" + upgrade + "Btn");
			// All 5000 gold goes on first levels: food time -0.1 s, max meat +1 (to 11), gold
			// +10%, base 1100 and tower 55.
			string hud = play.Do("wait 0.1", "screen");
			foreach (string shown in new[] { "[0]/upgradeValue: -0.1 Sec.", "[1]/upgradeValue: +1", "[2]/upgradeValue: +10%", "[3]/upgradeValue: 1100", "[4]/upgradeValue: 55", "maxMeat: 11", "curGold: 0" })
				Assert.Contains(shown, hud);
			// maxFoodTime reads 0.9, matching the -0.1 Sec. shown, compared to three decimals.
			Assert.Equal(0.9f, (float)play.Get("CCommon", "maxFoodTime"), 3);
			// A second BaseUp with no gold left changes nothing, so every level stays at 1.
			play.Do("tap GameUI(Clone) OnUpgradeBaseUpBtn");
			Assert.Equal("1,1,1,1,1", play.Pref("upgradeLevel"));
		}

		[Fact]
		public void SkillIsLearnedUsedAndLevelled()
		{
			Play play = Play.Battle(1, "gold=3000000", "gem=3");
			// The first upgrade learns skill 0, which then reads Ready.
			play.Do("tap GameUI(Clone)/skillBtnListSlot[0]/upBtn CSkillBtn.OnUpgradeBtn", "wait 0.1");
			Assert.Contains("skillBtnListSlot[0]/btnName: Ready", play.Screen());
			// Used after 1 s, it shows a cooldown of 04:59 and an off button 0.1 s later, and a
			// reset-cooldown button appears.
			play.Do("wait 1", "tap skillBtnListSlot[0] OnBtnMe", "wait 0.1");
			string used = play.Screen();
			Assert.Contains("skillBtnListSlot[0]/coolTime: 04:59", used);
			Assert.Contains("skillBtnListSlot[0]: button off", used);
			Assert.Contains("resetSkillCoolBtn", used);
			// The second level takes the rest of the 3,000,000 gold (to 0) and shows damage 200.
			play.Do("tap GameUI(Clone)/skillBtnListSlot[0]/upBtn CSkillBtn.OnUpgradeBtn", "wait 0.1");
			Assert.Contains("skillBtnListSlot[0]/dmg: 200", play.Screen());
			Assert.Equal(0m, (decimal)play.Get("CCommon", "curGold"));

			// Resetting the cooldown takes all 3 gems and turns the skill button back on.
			play.Do("tap GameUI(Clone) OnResetSkillCoolBtn", "wait 0.1");
			Assert.Equal(0, (int)play.Get("CCommon", "curGem"));
			Assert.DoesNotContain("skillBtnListSlot[0]: button off", play.Screen());
		}

		[Fact]
		public void SkillHitsEveryMonster()
		{
			Play play = Play.Battle(4, "maxStage=4", "skillLevel=1,0,0");
			// After 4.5 s wave 4 is not cleared yet; one use of skill 0 (level 1 from the save)
			// clears it within 0.1 s and leaves its blast effect.
			play.Do("wait 4.5");
			Assert.DoesNotContain("popClearMsg", play.Screen());
			Assert.Contains("popNextWnd/popClearMsg: 4 Wave Cleared!", play.Do("tap skillBtnListSlot[0] OnBtnMe", "wait 0.1", "screen"));
			Assert.Contains("eftPrefab_cannonballBoom(Clone)", play.Screen("eftPrefab_cannonballBoom(Clone)"));
		}

		[Fact]
		public void RandomArtifactIsBoughtForGemsAndListed()
		{
			Play play = Play.Battle(1, "gem=30");
			// The first artifact costs 10 gems; buying takes 30 to 20 gems and raises the next
			// price to 25.
			Assert.Contains("artifactPrice: 10", play.Screen());
			string got = play.Do("tap GameUI(Clone)/getArtifactBtn CGameUI.OnRandomArtifact", "wait 0.1", "screen");
			Assert.Equal(20, (int)play.Get("CCommon", "curGem"));
			Assert.Contains("EftGetArtifact(Clone)/nameTxt:", got);
			Assert.Contains("levelTxt: LV.1 / 1", got);
			Assert.Contains("artifactPrice: 25", got);
			// The artifact is drawn at random, so any of the three value texts is accepted.
			Assert.Matches(@"valueTxt: \+ (10\.00 %|0\.30 Sec\.|20\.00 %)", got);
		}

		[Fact]
		public void GemsAndGoldTradeBothWays()
		{
			Play play = Play.Battle(1, "gem=50", "gold=1000000");
			// 10 gems (50 to 40) buy 10,000,000 gold (1,000,000 to 11,000,000).
			play.Do("tap GameUI(Clone) OnBuyGoldBtn");
			Assert.Equal(40, (int)play.Get("CCommon", "curGem"));
			Assert.Equal(11000000m, (decimal)play.Get("CCommon", "curGold"));
			// The two ticket buys together give 11 gems (40 to 51) for 1,000,000 gold.
			play.Do("tap GameUI(Clone) OnBuyTicketBtn", "tap GameUI(Clone) OnBuyTicket10Btn");
			Assert.Equal(51, (int)play.Get("CCommon", "curGem"));
			Assert.Equal(10000000m, (decimal)play.Get("CCommon", "curGold"));
			// The gold drop, tapped after 0.6 s, takes 30 gems (51 to 21) and adds 10,000,000
			// gold, so the saved gold is 20,000,000.
			play.Do("wait 0.6", "tap Button_goldDrop OnBtnMe");
			Assert.Equal(21, (int)play.Get("CCommon", "curGem"));
			Assert.Equal("20000000", play.Pref("gold"));
		}

		[Fact]
		public void MeatIsBoughtWithAGemWhenLow()
		{
			Play play = Play.Battle(1, "gem=2");
			// At full meat the buy-food button is hidden. At 2 meat it shows, and one gem (2 to 1)
			// refills meat to 10.
			Assert.DoesNotContain("GameUI(Clone)/buyFoodBtn\n", play.Screen());
			play.Set("CCommon", "curMeat", 2);
			Assert.Contains("GameUI(Clone)/buyFoodBtn\n", play.Do("wait 0.1", "screen"));
			play.Do("tap GameUI(Clone) OnBuyFoodBtn");
			Assert.Equal(10, (int)play.Get("CCommon", "curMeat"));
			Assert.Equal(1, (int)play.Get("CCommon", "curGem"));
		}

		[Fact]
		public void SpeedGoesToDoubleAndBack()
		{
			Play play = Play.Battle(1);
			// The first tap sets Time.timeScale to 2, so a 1 s wait adds 2 s of gameTime; the
			// second tap sets it back to 1.
			Assert.Contains("GameUI(Clone)/speedDoubleBtn\n", play.Do("tap GameUI(Clone) OnSpeedBtn", "screen"));
			Assert.Equal(2f, (float)play.Get("UnityEngine.Time", "timeScale"));
			float before = play.Get("CCommon", "gameTime");
			play.Do("wait 1");
			Assert.Equal(before + 2f, (float)play.Get("CCommon", "gameTime"), 2);
			Assert.Contains("GameUI(Clone)/speedDefaultBtn\n", play.Do("tap GameUI(Clone) OnSpeedBtn", "screen"));
			Assert.Equal(1f, (float)play.Get("UnityEngine.Time", "timeScale"));
		}

		[Fact]
		public void PauseResumeRetryAndHome()
		{
			Play play = Play.Battle(1);
			// Pausing prints a banner ad and holds gameTime through a 1 s wait; resuming lets it
			// run again.
			Assert.Contains("ad: banner at", play.Do("wait 1", "tap GameUI(Clone) OnPauseBtn"));
			Assert.Contains("pauseUI/pausedTxt: Paused", play.Screen());
			float paused = play.Get("CCommon", "gameTime");
			play.Do("wait 1");
			Assert.Equal(paused, (float)play.Get("CCommon", "gameTime"));
			play.Do("tap GameUI(Clone) OnResumeBtn", "wait 1");
			Assert.True((float)play.Get("CCommon", "gameTime") > paused);
			Assert.DoesNotContain("Paused", play.Screen());

			// Retry from the pause restarts stage 1 with gameTime back near 0.
			play.Do("tap GameUI(Clone) OnPauseBtn", "tap GameUI(Clone) OnRetryBtn");
			Assert.Equal(1, (int)play.Get("CCommon", "curStage"));
			Assert.True((float)play.Get("CCommon", "gameTime") < 0.1f);

			string homes = "";
			// homes gathers the output of every trip, so the check says the full-screen ad first
			// prints on the third trip home.
			for (int i = 0; i < 3; i++)
			{
				homes += play.Do("tap GameUI(Clone) OnHomeBtn", "wait 0.1", "screen");
				Assert.Contains("MiniMapUI", homes);
				play.Do("tap MiniMapUI(Clone) OnAreaBtn", "tap easyWaveBtn[0] OnBtnME", "wait 0.1");
				Assert.Equal(i == 2, homes.Contains("ad: full-screen ad"));
			}
		}

		[Fact]
		public void HelpOpensInBattleAndPauses()
		{
			Play play = Play.Battle(1);
			string help = play.Do("tap GameUI(Clone) OnHelpBtn", "wait 0.1", "screen");
			Assert.Contains("HelpUI_En(Clone)/skillNameTxt[1]: Ice Field", help);
			Assert.True((bool)play.Get("CCommon", "isPaused"));
		}

		[Fact]
		public void StageOneIsWonWithThreeStarsAChestAndNextToStageTwo()
		{
			Play play = Play.Battle(1);
			// One summon and 15 s clear stage 1 with three stars (starAni[2] is the third). The
			// win raises maxStage to 2, counts one play and earns 24 gold.
			play.Do("tap CUnitBtn#0 OnBtnMe", "wait 15");
			string won = play.Screen();
			Assert.Contains("popNextWnd/popClearMsg: 1 Wave Cleared!", won);
			Assert.Contains("popNextWnd/starAni[2]\n", won);
			Assert.Equal("2", play.Pref("maxStage"));
			Assert.Equal("1", play.Pref("playCnt"));
			Assert.StartsWith("3,", play.Pref("starCollect"));
			Assert.Equal(24m, (decimal)play.Get("CCommon", "curGold"));
			play.Do("tap GameUI(Clone) OnPauseBtn");
			Assert.Contains("ad: banner at 25,", play.Do("tap GameUI(Clone) OnResumeBtn"));

			play.Do("tap rewardBtn[1] CGameUI.OnChestBtn");
			// The expected text adds the gold gained beyond the 24 from the battle and 1000 for
			// each gem held.
			decimal reward = play.Get("CCommon", "curGold") - 24m + 1000m * play.Get("CCommon", "curGem");
			Assert.Contains("rewardPopTxt[0]: " + reward.ToString("#,##0"), play.Screen());
			// 4.3 s after the chest the Next button shows, and tapping it starts wave 2.
			Assert.Contains("NextBtn/ButtonNext\n", play.Do("wait 4.3", "screen"));
			Assert.Contains("curWave: Wave 2", play.Do("tap GameUI(Clone) OnPopNextWaveBtn", "wait 0.1", "screen"));
		}

		[Fact]
		public void CoinsTurnIntoGoldUnderThePointerOrByThemselves()
		{
			Play play = Play.Battle(1);
			// After 4.6 s a coin has dropped but none is collected, so gold is still 0.
			play.Do("wait 4.6");
			Assert.Equal(0m, (decimal)play.Get("CCommon", "curGold"));
			// Find is called on the GameObject type from the player's own load context, so it
			// searches the running game's scene.
			dynamic coin = play.Type("UnityEngine.GameObject").GetMethod("Find").Invoke(null, new object[] { "CoinSmall(Clone)" });
			dynamic at = coin.transform.position;
			// Dropped where its monster fell, out on the lane, not at the screen's centre.
			Assert.True((float)at.x > 1.0f);
			// World to pointer: 640 + 100*x and 360 + 100*y, so a coin at (2.0, -0.5) is pointed
			// at 840, 310. Hovering collects it: gold 8 and the coin inactive.
			play.Do("pointer " + (640 + 100 * (float)at.x) + " " + (360 + 100 * (float)at.y));
			Assert.Equal(8m, (decimal)play.Get("CCommon", "curGold"));
			Assert.False((bool)coin.activeSelf);
			// With the pointer far off screen the remaining coins still become gold, reaching 24
			// after 15 s.
			play.Do("pointer -10000 -10000", "wait 15");
			Assert.Equal(24m, (decimal)play.Get("CCommon", "curGold"));
		}

		[Fact]
		public void StarsFollowTheBaseLeftAndTheBestIsKept()
		{
			// BaseUp is at level 3 (index 3), and the saved stars hold 3 at index 4, which is
			// stage 5.
			Play play = Play.Battle(5, "maxStage=6", "upgradeLevel=0,0,0,3,0", "starCollect=0,0,0,0,3,0");
			// This win shows two stars (starAni[1]), yet the saved 3 is kept, and maxStage stays 6
			// because stage 5 is below it.
			Assert.Contains("popNextWnd/starAni[1]\n", play.Do("wait 100", "screen"));
			Assert.StartsWith("0,0,0,0,3,0,", play.Pref("starCollect"));
			Assert.Equal("6", play.Pref("maxStage"));
			play.Do("tap GameUI(Clone) OnPopRetryBtn", "wait 0.1");
			Assert.Equal(5, (int)play.Get("CCommon", "curStage"));

			Play six = Play.Battle(6, "maxStage=6", "upgradeLevel=0,0,0,3,0");
			// Stage 6 wins with one star, saved at index 5, and raises maxStage to 7.
			Assert.Contains("popNextWnd/starAni[0]\n", six.Do("wait 120", "screen"));
			Assert.StartsWith("0,0,0,0,0,1,", six.Pref("starCollect"));
			Assert.Equal("7", six.Pref("maxStage"));
		}

		[Fact]
		public void UnitsHoldTheLaneWhereTheTowerAloneFalls()
		{
			Play alone = Play.Battle(5, "maxStage=5", "unitLevel=10,0,0,0,0,0,0,0");
			// Left to the tower, stage 5 ends back on the map; five summons 3 s apart win it with
			// three stars.
			Assert.Contains("MiniMapUI(Clone)", alone.Do("wait 100", "screen"));

			Play team = Play.Battle(5, "maxStage=5", "unitLevel=10,0,0,0,0,0,0,0");
			for (int i = 0; i < 5; i++)
				team.Do("tap CUnitBtn#0 OnBtnMe", "wait 3");
			Assert.Contains("popNextWnd/starAni[2]\n", team.Do("wait 90", "screen"));
		}

		[Fact]
		public void TheHealerMendsTheWeakestUnitInReach()
		{
			Play play = Play.Battle(5, "maxStage=5", "unitLevel=1,0,0,0,1,0,0,0");
			play.Do("tap CUnitBtn#0 OnBtnMe", "wait 0.1", "tap CUnitBtn#4 OnBtnMe");
			object mode = play.Type("CGameMode").GetProperty("instance").GetValue(null);
			// players is a private field of CGameMode.instance, read by reflection; its first
			// entry is watched.
			System.Collections.IList players = (System.Collections.IList)mode.GetType().GetField("players", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(mode);
			object tank = players[0];
			System.Reflection.FieldInfo hp = tank.GetType().GetField("hp");
			decimal last = (decimal)hp.GetValue(tank);
			bool healed = false;
			// Polls hp every 0.1 s, up to 200 times (20 s) or until that unit leaves the list; any
			// rise between two polls counts as a heal.
			for (int i = 0; i < 200 && players.Contains(tank); i++)
			{
				play.Do("wait 0.1");
				healed |= (decimal)hp.GetValue(tank) > last;
				last = (decimal)hp.GetValue(tank);
			}
			Assert.True(healed);
		}

		[Fact]
		public void TheBaseFallsAndTheRunEndsOnTheMap()
		{
			Play play = Play.Battle(10, "maxStage=10");
			// Without units, stage 10's base falls within 30 s. The run ends on the map, the loss
			// leaves playCnt at 0, and Host counts no errors.
			string lost = play.Do("wait 30", "screen");
			Assert.Contains("MiniMapUI(Clone)", lost);
			Assert.DoesNotContain("GameUI", lost);
			Assert.Equal("0", play.Pref("playCnt"));
			Assert.Equal(0, play.errors);
		}

		[Fact]
		public void StageOneFortyEndsTheRunAfterItsChest()
		{
			// BowTower at level 100 (index 4) clears stage 140 within 75 s, raising maxStage to
			// 141.
			Play play = Play.Battle(140, "maxStage=140", "upgradeLevel=0,0,0,0,100");
			play.Do("wait 75");
			Assert.Equal("141", play.Pref("maxStage"));
			// Seed 14 rolls 0 first, the gem chest: three stars at stage 140 give 140 * 1.5 / 10 + 1.
			int gems = play.Get("CCommon", "curGem");
			// The generator is replaced just before the tap, so the chest draw comes from seed 14;
			// the gain is measured against the gems held before it.
			play.Set("UnityEngine.Random", "generator", new System.Random(14));
			play.Do("tap rewardBtn[0] CGameUI.OnChestBtn", "wait 4.3");
			Assert.Equal(gems + 22, (int)play.Get("CCommon", "curGem"));
			// After this chest the run returns to the map rather than offering a next wave.
			Assert.Contains("MiniMapUI(Clone)", play.Screen());
			Assert.Equal(0, play.errors);
		}
	}
}

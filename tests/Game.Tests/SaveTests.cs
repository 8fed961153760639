/*
 * Checks saved state and derived figures through the Play harness. Handing one run's prefs to a
 * new Play acts as a restart, Get reads a field of a named class and Call invokes one of its
 * methods. Settings given to Play.Title preset saved values, so each figure test starts from known
 * levels, medals and artifacts.
 */
using Xunit;

namespace Game.Tests
{
	public class SaveTests
	{
		[Fact]
		public void GiftGemsAndLanguageAreKeptOverARestart()
		{
			Play first = new Play();
			// Thirty-four seconds takes a new install past the warning and intro to the title and
			// the gift, with the first unit at level 1 and the second still locked at level 0.
			first.Do("wait 34");
			Assert.Equal(1, (int)first.Get("CCommon", "curStage"));
			Assert.Equal(1, (int)first.Get("CCommon", "unitList")[0].level);
			Assert.Equal(0, (int)first.Get("CCommon", "unitList")[1].level);
			Assert.Contains("stageModeBtnTxt: ステージモード", first.Do("tap TitleUI(Clone) OnJapanBtn", "screen"));

			// Restarting from first.prefs means the Japanese label, the missing gift popup and the
			// 60 gems can only come from what was saved.
			Play second = new Play(first.prefs);
			string title = second.Do("wait 3.2", "screen");
			Assert.Contains("stageModeBtnTxt: ステージモード", title);
			Assert.DoesNotContain("StartFreeGem60", title);
			Assert.Equal(60, (int)second.Get("CCommon", "curGem"));
		}

		[Fact]
		public void EachLanguageReadsItsOwnColumn()
		{
			string[] stageMode = { "스테이지 모드", "Stage Mode", "ステージモード", "Modo Fase", "Mode Niveaux", "Stufenmodus", "Режим этапов", "Modo Fases" };
			// The loop index is the saved language number, so each position in stageMode is the
			// label that number must select.
			for (int language = 0; language < 8; language++)
				Assert.Contains("stageModeBtnTxt: " + stageMode[language] + "\n", Play.Title("language=" + language).Screen());
			// A table whose last line has no newline keeps its last cell.
			Assert.Equal(new[] { "code", "en", "1", "Stage Mode" }, (string[])new Play().Call("CCSV", "SplitExludeQuotes", "code,en\n1,Stage Mode", ',', '\n'));
		}

		[Fact]
		public void FiguresFollowTheLevelsMedalsAndArtifacts()
		{
			Play play = Play.Title("curStage=5", "upgradeLevel=2,3,1,0,0", "unitLevel=3,0,0,0,0,0,0,0", "unitMedal=1,0,0,0,0,0,0,0", "artifact=3:1,4:2", "skillLevel=2,0,0");
			Assert.Equal(13, (int)play.Get("CCommon", "maxMeat"));
			Assert.Equal(0.8f, (float)play.Get("CCommon", "maxFoodTime"), 3);
			// Expected figures are written as products of their factors rather than folded into
			// one number, so a changed multiplier shows up directly.
			Assert.Equal(24m * 1.1m * 1.4m, (decimal)play.Get("CCommon", "goldDrop"));
			Assert.Equal(16000m, (decimal)play.Get("CCommon", "upgrade")[1].price);
			Assert.Equal(200m, (decimal)play.Get("CCommon", "skill")[0].value);
			Assert.Equal(3000000m, (decimal)play.Get("CCommon", "skill")[0].levelCost);
			dynamic unit = play.Get("CCommon", "unitList")[0];
			Assert.Equal(2, (int)unit.food);
			Assert.Equal(8m * 3 * 2 * 1.2m, (decimal)unit.damage);
			Assert.Equal(50m * 3 * 2, (decimal)unit.defense);
			Assert.Equal(400m, (decimal)unit.price);
			// A level-0 unit deals no damage but still has a price to unlock it.
			dynamic locked = play.Get("CCommon", "unitList")[1];
			Assert.Equal(0m, (decimal)locked.damage);
			Assert.Equal(110m, (decimal)locked.price);
		}

		[Fact]
		public void ArtifactValuesSumValueTimesLevelOfTheOwnedOnes()
		{
			// Only IDs 1 and 3 are owned, so ID 2 comes back null, and gold expects 0 because
			// neither owned artifact adds to it.
			Play play = Play.Title("artifact=1:2,3:1");
			Assert.Equal(20f, (float)play.Call("CCommon", "GetArtifactValue", "price"));
			Assert.Equal(20f, (float)play.Call("CCommon", "GetArtifactValue", "damage"));
			Assert.Equal(0f, (float)play.Call("CCommon", "GetArtifactValue", "gold"));
			Assert.Null(play.Call("CCommon", "GetArtifactByID", 2));
		}
	}
}

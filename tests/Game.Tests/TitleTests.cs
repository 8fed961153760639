/*
 * Drives the title screen through the Play harness. Do runs taps, key presses, dialog answers and
 * waits and returns their output, and "screen" adds a dump of the visible UI, while Pref reads a
 * saved value. new Play(null, 0, ...) starts a fresh install with the given prefs, whereas
 * Play.Title() starts at the title screen.
 */
using System.Linq;
using Xunit;

namespace Game.Tests
{
	public class TitleTests
	{
		[Fact]
		public void EachLanguageButtonChangesFlagLogoAndLabels()
		{
			Play play = Play.Title();
			Assert.Contains("TitleUI(Clone)/logoEn\n", play.Screen());
			string[,] languages = {
				{ "OnKoreaBtn", "flag_korea", "logoKo", "스테이지 모드" }, { "OnEnglishBtn", "flag_usa", "logoEn", "Stage Mode" },
				{ "OnJapanBtn", "flag_japan", "logoJp", "ステージモード" }, { "OnBrazilBtn", "flag_brazil", "logoEn", "Modo Fase" },
				{ "OnFranceBtn", "flag_france", "logoEn", "Mode Niveaux" }, { "OnGermanBtn", "flag_deutsch", "logoEn", "Stufenmodus" },
				{ "OnRussiaBtn", "flag_russia", "logoEn", "Режим этапов" }, { "OnSpainBtn", "flag_spain", "logoEn", "Modo Fases" } };
			for (int i = 0; i < 8; i++)
			{
				// The language choice is reopened before each button, and pref language must equal
				// the row index, so this table's row order is the language numbering used by saved
				// prefs.
				play.Do("tap TitleUI(Clone) SetLanguageState");
				string screen = play.Do("tap TitleUI(Clone) " + languages[i, 0], "screen");
				// krBtn shows the flag of whichever language was chosen last.
				Assert.Contains("krBtn: sprite " + languages[i, 1], screen);
				Assert.Contains("TitleUI(Clone)/" + languages[i, 2] + "\n", screen);
				Assert.Contains("stageModeBtnTxt: " + languages[i, 3] + "\n", screen);
				Assert.Equal(i.ToString(), play.Pref("language"));
			}
		}

		[Fact]
		public void SoundCreditsAndHelpOpenAndClose()
		{
			Play play = Play.Title();
			play.Do("tap TitleUI(Clone) setSndChangeState");
			Assert.Equal("0", play.Pref("sound"));
			// Restarting from play.prefs shows the sound-off choice was saved and not only drawn.
			Play again = new Play(play.prefs);
			Assert.Contains("TitleUI(Clone)/OffStateBtn\n", again.Do("wait 3.2", "screen"));
			Assert.Contains("TitleUI(Clone)/OnStateBtn\n", again.Do("tap TitleUI(Clone) setSndChangeState", "screen"));

			Assert.Contains("creditObj: tween forward", again.Do("tap TitleUI(Clone) OnCreditBtn", "screen"));
			Assert.Contains("creditObj: tween reverse", again.Do("tap TitleUI(Clone) OnCloseCredit", "screen"));
			again.Do("tap TitleUI(Clone) OnCreditBtn");
			// Escape closes the open credits first, and the missing dialog shows the same key
			// press did not also reach the quit prompt.
			string back = again.Do("key Escape", "screen");
			Assert.Contains("creditObj: tween reverse", back);
			Assert.DoesNotContain("dialog:", back);

			// The help panel needs a short wait before its text appears in the screen dump.
			Assert.Contains("HelpUI_Ko(Clone)/heroNameTxt[4]: Priest", again.Do("tap TitleUI(Clone) OnHelpBtn", "wait 0.1", "screen"));
			Assert.DoesNotContain("HelpUI", again.Do("tap HelpUI_Ko(Clone) OnCloseBtn", "screen"));
			again.Do("tap TitleUI(Clone) OnHelpBtn", "wait 0.1");
			back = again.Do("key Escape", "screen");
			Assert.DoesNotContain("HelpUI", back);
			Assert.DoesNotContain("dialog:", back);
		}

		[Fact]
		public void SignInBoardsAndMoreGames()
		{
			Play play = Play.Title();
			Assert.Contains("TitleUI(Clone)/LogOutBtn\n", play.Do("tap TitleUI(Clone) OnLogInBtn", "screen"));
			Assert.Contains("TitleUI(Clone)/LogInBtn\n", play.Do("tap TitleUI(Clone) OnLogOutBtn", "screen"));
			Assert.Contains("sign-in: leaderboard", play.Do("tap TitleUI(Clone) OnRankBtn"));
			Assert.Contains("sign-in: achievements", play.Do("tap TitleUI(Clone) OnAchieveBtn"));
			Assert.Contains("open url: http://www.appmaker.example/applink/app_android.php?name=getmonster", play.Do("tap TitleUI(Clone) OnMoreGameBtn"));
		}

		[Fact]
		public void KingsGiftGivesSixtyGemsThenAsksForAReview()
		{
			Play play = new Play();
			Assert.Contains("StartFreeGem60(Clone)/gemQntyTxt: X 60", play.Do("wait 34", "screen"));
			Assert.Equal("60", play.Pref("gem"));
			Assert.Contains("PleaseReview(Clone)/txt: If you enjoy the game", play.Do("tap StartFreeGem60(Clone) OnOkBtn", "wait 0.2", "screen"));
			Assert.Contains("open url: https://play.google.com/store/apps/details?id=com.daltatia.dotherofree", play.Do("tap PleaseReview(Clone) OnOkBtn"));
			Assert.DoesNotContain("PleaseReview", play.Do("wait 0.2", "screen"));

			// isViewIntro=1 skips the intro, so 3.2 seconds reaches the gift, and this time the
			// review popup is dismissed with Escape, which must open nothing.
			Play back = new Play(null, 0, "isViewIntro=1");
			back.Do("wait 3.2", "tap StartFreeGem60(Clone) OnOkBtn", "wait 0.2");
			Assert.DoesNotContain("open url", back.Do("key Escape"));
			Assert.DoesNotContain("PleaseReview", back.Do("wait 0.2", "screen"));
		}

		[Fact]
		public void ShopSellsGoldForGemsAndAnswersGemPacksUnpaid()
		{
			// Builds 600 star entries with the first 12 set to 1.
			string stars = "starCollect=" + string.Join(",", Enumerable.Repeat("1", 12).Concat(Enumerable.Repeat("0", 588)));
			Play play = Play.Title("gem=40", stars);
			play.Do("tap TitleUI(Clone) OnShopPopBtn", "tap ShopPop(Clone) CShopPop.OnBuyGold", "wait 0.2");
			Assert.Contains("ShopPop(Clone)/goldTxt: 20,000,000", play.Screen());
			// Gold is read again after a second buy and must still match the amount shown after
			// the first.
			play.Do("tap ShopPop(Clone) CShopPop.OnBuyGold", "wait 0.2");
			Assert.Contains("ShopPop(Clone)/gemTxt: 10\n", play.Screen());
			Assert.Equal("20000000", play.Pref("gold"));
			// Each of the six gem packs answers unpaid, and the gem count stays at 10 afterwards.
			for (int i = 1; i <= 6; i++)
				Assert.Contains(": unpaid", play.Do("tap ShopPop(Clone) CShopPop.OnIap_" + i + "_btn"));
			string shop = play.Screen();
			Assert.DoesNotContain("iapBtn[5]: button off", shop);
			Assert.Equal(10, (int)play.Get("CCommon", "curGem"));
			Assert.DoesNotContain("ShopPop", play.Do("tap ShopPop(Clone) CShopPop.OnCloseBtn", "wait 0.3", "screen"));
		}

		[Fact]
		public void DiscountShowsOnceADayPerPopupAndClosesByButtonOrBackKey()
		{
			// Both prefs are preset so the run starts past the intro, leaving the discount popup
			// to appear over the map when stage mode opens.
			Play play = new Play(null, 0, "isViewIntro=1", "kingsGift2=1");
			play.Do("wait 3.2", "tap TitleUI(Clone) OnStageModeBtn");
			Assert.Contains("DCEventPop(Clone)/popWnd: tween forward", play.Screen());
			Assert.Contains("MiniMapUI", play.Do("tap DCEventPop(Clone) OnCloseBtn", "wait 0.2", "screen"));
			Assert.DoesNotContain("DCEventPop", play.Screen());
			Assert.Contains("TitleUI", play.Do("key Escape", "wait 0.1", "screen"));
			// The stored popupDC value must contain today's date.
			Assert.Contains(Play.Today, play.Pref("popupDC"));

			Play again = new Play(null, 0, "isViewIntro=1", "kingsGift2=1");
			// Escape pressed right after opening stage mode closes the discount popup and leaves
			// the map, and a second Escape then returns to the title.
			again.Do("wait 3.2", "tap TitleUI(Clone) OnStageModeBtn", "key Escape", "wait 0.2");
			string map = again.Screen();
			Assert.DoesNotContain("DCEventPop", map);
			Assert.Contains("MiniMapUI", map);
			Assert.Contains("TitleUI", again.Do("key Escape", "wait 0.1", "screen"));

			// Starting through Play.Title() shows no discount popup when stage mode opens.
			Play seen = Play.Title();
			Assert.DoesNotContain("DCEventPop", seen.Do("tap TitleUI(Clone) OnStageModeBtn", "screen"));
		}

		[Fact]
		public void AdsShowInTheFreeBuildUntilAPurchase()
		{
			Play play = Play.Title();
			play.Do("tap TitleUI(Clone) OnStageModeBtn", "tap Button_area_0 SetStageIndex");
			Assert.Contains("ad: banner at", play.Do("tap MiniMapUI(Clone) OnAreaBtn", "wait 0.1"));
			Assert.Contains("ad: banner hidden", play.Do("tap MiniMapUI(Clone) OnCloseBtn", "wait 0.3"));

			// inAppPurchase=1 marks a purchase, after which the same path must log no ad line at
			// all.
			Play paid = new Play(null, 0, "isViewIntro=1", "kingsGift2=1", "inAppPurchase=1");
			string all = paid.Do("wait 3.2", "tap TitleUI(Clone) OnStageModeBtn", "tap Button_area_0 SetStageIndex", "tap MiniMapUI(Clone) OnAreaBtn", "wait 0.1");
			Assert.DoesNotContain("ad:", all);
		}

		[Fact]
		public void BackKeyAsksToQuitAndYesSavesAndEnds()
		{
			Play play = Play.Title("gem=7");
			// Escape at the title with nothing open asks to quit, and answering no keeps the game
			// running.
			Assert.Contains("dialog: Quit? Quit the game?", play.Do("key Escape"));
			Assert.DoesNotContain("quit", play.Do("dialog no", "wait 0.1"));
			play.Do("key Escape");
			Assert.Contains("quit", play.Do("dialog yes"));
			// Answering yes saves before ending: playCnt is stored as 0 and the host's quit flag
			// is set.
			Assert.Equal("0", play.Pref("playCnt"));
			Assert.True((bool)play.Get("UnityEngine.Host", "quit"));
		}
	}
}

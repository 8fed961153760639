/*
 * Keeps the player's progress and the battle's figures in static fields shared by every screen.
 * Load reads the saved values from PlayerPrefs, rebuilds the skills, upgrades and eight units, and
 * ends with Calc; Save writes the same values back as ints and comma lists. Derived figures such
 * as maxMeat, goldDrop and prices change only in Calc, so it must run again after a level or stage
 * changes. The gold bonus reads CDataBase.artifact, so that table must be loaded for artifacts to
 * count.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player's progress and the figures every screen reads. Load and Save keep the progress in
/// PlayerPrefs; Calc works out the figures that follow from the levels.
/// </summary>
public class CCommon {
	public static bool isFree = true;
	public static int inAppPurchase;
	public static bool inAppProcessEnd;
	/// <summary>
	/// Six price strings, empty until filled.
	/// </summary>
	public static string[] iapInfoPrice = new string[6] {"", "", "", "", "", ""};

	public static enumLanguage language = enumLanguage.english;
	public static int volume = 1;
	public static int isViewIntro;
	public static bool isFirstRun = true;

	public static decimal curGold;
	public static int curGem;
	public static int curStage = 1;
	public static int maxStage = 1;
	public static enumDifficulty difficulty = enumDifficulty.easy;
	/// <summary>
	/// Three difficulty rows of 200 stages; Load and Save keep them as one flat list of 600.
	/// </summary>
	public static int[,] starCollect = new int[3, 200];
	public static List<CUnit> unitList = new List<CUnit>();
	public static CSkill[] skill = new CSkill[3];
	public static CUpgrade[] upgrade = new CUpgrade[5];
	public static List<CArtifact> artifactList = new List<CArtifact>();
	public static int[] helpFlag = new int[2];
	public static bool kingsGift;
	public static bool kingsGift2;
	public static int[] popupDC = new int[3];
	public static int playCnt;
	public static int[] dailyQuest = new int[10];

	// battle
	public static int curMeat;
	public static int maxMeat;
	public static float foodTime;
	public static float maxFoodTime;
	public static float gameTime;
	public static decimal goldDrop;
	public static bool isPaused;
	public static bool isDoubleSpeed;
	public static bool isDungeonMode;
	public static decimal dungeonScore;
	public static bool[] availableFlag = new bool[5];

	// popups on screen
	public static bool isActiveHelpPop;
	public static bool isActiveKingsGiftPop;
	public static bool isActiveShopPop;
	public static bool isActiveDailyQuestPop;
	public static bool isActiveDCEventPop;

	/// <summary>
	/// A new save starts at stage 1 in english, with unit 0 at level 1 and the first two help
	/// pointers on.
	/// </summary>
	public static void Load()
	{
		language = (enumLanguage)PlayerPrefs.GetInt("language", (int)enumLanguage.english);
		// Gold is a decimal, so it is stored as an invariant-culture string.
		curGold = decimal.Parse(PlayerPrefs.GetString("gold", "0"), System.Globalization.CultureInfo.InvariantCulture);
		curGem = PlayerPrefs.GetInt("gem");
		curStage = PlayerPrefs.GetInt("curStage", 1);
		maxStage = PlayerPrefs.GetInt("maxStage", 1);
		// No default is given for difficulty, so a new save reads 0.
		difficulty = (enumDifficulty)PlayerPrefs.GetInt("difficulty");
		playCnt = PlayerPrefs.GetInt("playCnt");
		inAppPurchase = PlayerPrefs.GetInt("inAppPurchase");
		kingsGift = PlayerPrefs.GetInt("kingsGift") == 1;
		kingsGift2 = PlayerPrefs.GetInt("kingsGift2") == 1;

		int[] star = LoadInts("starCollect", 600, 0);
		for(int i = 0; i < 600; i++)
		{
			// Cell i goes to row i / 200, column i % 200, so cell 450 is row 2, stage 51; Save
			// walks the array in the same row-major order.
			starCollect[i / 200, i % 200] = star[i];
		}

		int[] unitLevel = LoadInts("unitLevel", 8, 0);
		int[] unitMedal = LoadInts("unitMedal", 8, 0);
		// Only a save without unitLevel starts unit 0 at level 1; a saved 0 stays 0.
		unitLevel[0] = PlayerPrefs.HasKey("unitLevel") ? unitLevel[0] : 1;
		int[] skillLevel = LoadInts("skillLevel", 3, 0);
		int[] upgradeLevel = LoadInts("upgradeLevel", 5, 0);
		// Help flags default to 1, so a new save has both help pointers on.
		helpFlag = LoadInts("helpFlag", 2, 1);
		popupDC = LoadInts("popupDC", 3, 0);
		dailyQuest = LoadInts("dailyQuest", 10, 0);

		artifactList.Clear();
		// Artifacts are saved as id:level pairs, such as 3:2,7:1; a cell without exactly two
		// parts, as from an empty string, is skipped.
		foreach(string item in PlayerPrefs.GetString("artifact").Split(','))
		{
			string[] pair = item.Split(':');
			if(pair.Length == 2)
			{
				CArtifact tmp = new CArtifact();
				tmp.id = int.Parse(pair[0]);
				tmp.level = int.Parse(pair[1]);
				artifactList.Add(tmp);
			}
		}

		for(int i = 0; i < skill.Length; i++)
		{
			skill[i] = new CSkill();
			skill[i].level = skillLevel[i];
		}
		for(int i = 0; i < upgrade.Length; i++)
		{
			upgrade[i] = new CUpgrade();
			upgrade[i].level = upgradeLevel[i];
		}
		// At level 9, Calc gives a refill time of 1.0 - 0.9 = 0.1 s.
		upgrade[(int)enumUpgrade.foodGrow].maxLevel = 9;

		unitList.Clear();
		for(int i = 0; i < 8; i++)
		{
			CUnit unit = new CUnit();
			unit.index = i;
			unit.level = unitLevel[i];
			unit.medal = unitMedal[i];
			// Setting runs after index, level and medal are set.
			unit.Setting();
			unitList.Add(unit);
		}

		Calc();
	}

	public static void Save()
	{
		PlayerPrefs.SetString("gold", curGold.ToString(System.Globalization.CultureInfo.InvariantCulture));
		PlayerPrefs.SetInt("gem", curGem);
		PlayerPrefs.SetInt("curStage", curStage);
		PlayerPrefs.SetInt("maxStage", maxStage);
		PlayerPrefs.SetInt("difficulty", (int)difficulty);
		PlayerPrefs.SetInt("playCnt", playCnt);
		PlayerPrefs.SetInt("inAppPurchase", inAppPurchase);
		PlayerPrefs.SetInt("kingsGift", kingsGift ? 1 : 0);
		PlayerPrefs.SetInt("kingsGift2", kingsGift2 ? 1 : 0);

		List<string> star = new List<string>();
		foreach(int s in starCollect)
		{
			star.Add(s.ToString());
		}
		PlayerPrefs.SetString("starCollect", string.Join(",", star));

		List<string> unitLevel = new List<string>();
		List<string> unitMedal = new List<string>();
		foreach(CUnit unit in unitList)
		{
			unitLevel.Add(unit.level.ToString());
			unitMedal.Add(unit.medal.ToString());
		}
		PlayerPrefs.SetString("unitLevel", string.Join(",", unitLevel));
		PlayerPrefs.SetString("unitMedal", string.Join(",", unitMedal));

		List<string> skillLevel = new List<string>();
		foreach(CSkill s in skill)
		{
			skillLevel.Add(s.level.ToString());
		}
		PlayerPrefs.SetString("skillLevel", string.Join(",", skillLevel));

		List<string> upgradeLevel = new List<string>();
		foreach(CUpgrade u in upgrade)
		{
			upgradeLevel.Add(u.level.ToString());
		}
		PlayerPrefs.SetString("upgradeLevel", string.Join(",", upgradeLevel));

		List<string> artifact = new List<string>();
		foreach(CArtifact a in artifactList)
		{
			// Written as id:level, the form Load splits on the colon.
			artifact.Add(a.id + ":" + a.level);
		}
		PlayerPrefs.SetString("artifact", string.Join(",", artifact));

		PlayerPrefs.SetString("helpFlag", string.Join(",", helpFlag));
		PlayerPrefs.SetString("popupDC", string.Join(",", popupDC));
		PlayerPrefs.SetString("dailyQuest", string.Join(",", dailyQuest));
		// PlayerPrefs.Save writes the values set above to storage.
		PlayerPrefs.Save();
	}

	/// <summary>
	/// A comma list of count ints; a missing key or cell keeps defaultValue.
	/// </summary>
	static int[] LoadInts(string key, int count, int defaultValue)
	{
		int[] values = new int[count];
		string[] cells = PlayerPrefs.GetString(key).Split(',');
		for(int i = 0; i < count; i++)
		{
			// For 5,x with count 3 and default 0, the result is 5, 0, 0; a missing key gives one
			// empty cell, so every value is the default.
			if(i >= cells.Length || !int.TryParse(cells[i], out values[i]))
				values[i] = defaultValue;
		}
		return values;
	}

	/// <summary>
	/// Meat: 10 plus one per foodMax level, refilled 0.1 s faster per foodGrow level from 1 s.
	/// goldDrop: (4 * curStage + 4) * (1 + 0.1 * goldGet level), plus the "gold" artifact percent.
	/// An upgrade costs 1,000 * (level + 1)^2; a skill hits for 100 per level and its next level
	/// costs 1,000,000 * (level + 1).
	/// </summary>
	public static void Calc()
	{
		maxMeat = 10 + upgrade[(int)enumUpgrade.foodMax].level;
		maxFoodTime = 1.0f - 0.1f * upgrade[(int)enumUpgrade.foodGrow].level;
		// For stage 3, goldGet level 2 and a 10 percent gold artifact: 16 * 1.2 * 1.1 = 21.12.
		goldDrop = (4 * curStage + 4) * (1.0m + 0.1m * upgrade[(int)enumUpgrade.goldGet].level) * (1.0m + (decimal)GetArtifactValue("gold") / 100.0m);

		for(int i = 0; i < upgrade.Length; i++)
		{
			// Level 2 costs 1000 * 3 * 3 = 9000.
			upgrade[i].price = 1000 * (upgrade[i].level + 1) * (upgrade[i].level + 1);
		}
		for(int i = 0; i < skill.Length; i++)
		{
			skill[i].value = 100 * skill[i].level;
			// A level 0 skill hits for 0 and costs 1,000,000 to raise.
			skill[i].levelCost = 1000000 * (skill[i].level + 1);
		}
	}

	/// <summary>
	/// The sum of value * level over the owned artifacts with that effect.
	/// </summary>
	public static float GetArtifactValue(string effect)
	{
		float sum = 0;
		foreach(CArtifact owned in artifactList)
		{
			// Every table row matching the owned id and effect adds to the sum, so an owned
			// artifact of level 0 adds nothing.
			foreach(CArtifactData data in CDataBase.artifact)
			{
				if(data.id == owned.id && data.effect == effect)
					sum += data.value * owned.level;
			}
		}
		return sum;
	}

	public static CArtifact GetArtifactByID(int id)
	{
		foreach(CArtifact owned in artifactList)
		{
			// The first owned entry with the id, or null when none is owned.
			if(owned.id == id)
				return owned;
		}
		return null;
	}

	/// <summary>
	/// Japanese has its own font; every other language uses the default one.
	/// </summary>
	public static Font SetFont()
	{
		if(language == enumLanguage.japanese)
			return Resources.Load("Font/japanese") as Font;
		return Resources.Load("Font/default") as Font;
	}

	public static void IncDailyQuest(int idx)
	{
		// idx must be 0 to 9; the count reaches PlayerPrefs only when Save next runs.
		dailyQuest[idx]++;
	}
}

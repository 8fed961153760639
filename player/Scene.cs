// The scene: what the game's scene file holds, built from the game's own classes.
using System.Linq;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// Builds the object tree the game expects: UI Root with its camera and CUiManager, ModeControl
	/// with one child per mode, the managers and the main camera. It then adds the UI templates,
	/// wires them into fields by reflection, and registers prefabs under resource paths.
	/// </summary>
	public static class Scene
	{
		public static void Build()
		{
			// Other code finds these by path, such as UI Root/Camera and ModeControl/GameMode, so
			// names and parents must stay as built here.
			GameObject uiRoot = new GameObject("UI Root");
			CUiManager uiManager = uiRoot.AddComponent<CUiManager>();
			new GameObject("Camera").transform.parent = uiRoot.transform;

			GameObject modeControl = new GameObject("ModeControl");
			modeControl.AddComponent<CModeControl>();
			// Each mode is a child of ModeControl named as the string passed to Set, such as
			// GameMode or TitleMode.
			Use(Mode<CTitleMode>(modeControl, "TitleMode"), "uiManager", uiManager);
			Use(Mode<CMiniMapMode>(modeControl, "MiniMapMode"), "uiManager", uiManager);
			Use(Mode<CDungeonLobbyMode>(modeControl, "DungeonLobbyMode"), "uiManager", uiManager);
			CGameMode gameMode = Mode<CGameMode>(modeControl, "GameMode");
			Use(gameMode, "uiManager", uiManager);
			// Each coin is its own template with its type preset.
			Use(gameMode, "smallCoin", Coin("CoinSmall", CCoinDrop.enumCoinType.small));
			Use(gameMode, "bigCoin", Coin("CoinBig", CCoinDrop.enumCoinType.big));
			Use(gameMode, "gemCoin", Coin("CoinGem", CCoinDrop.enumCoinType.gem));
			Use(gameMode, "newWaveEft", Template<CNewWaveEft>("NewWaveEft").gameObject);

			GameObject managers = new GameObject("Managers");
			managers.AddComponent<CADManager>();
			managers.AddComponent<CBGManager>();
			managers.AddComponent<CEffectManager>();
			managers.AddComponent<CSoundManager>();
			managers.AddComponent<CObjectPool>();
			managers.AddComponent<CItemManager>();

			new GameObject("Main Camera").AddComponent<Camera>();

			// One shop popup template is shared by the title and the map.
			GameObject shopPop = Template<CShopPop>("ShopPop").gameObject;
			CReport report = Template<CReport>("Report");
			Under(report.pop, report, "medalnum", "rewardInfoTxt", "okBtnTxt", "rewardPopTitleTxt");
			GameObject reportEvent = report.gameObject;

			Use(uiManager, "WarningUI", Template<CWarning>("WarningUI").gameObject);
			Use(uiManager, "IntroUI", Template<CIntro>("IntroUI").gameObject);
			Use(uiManager, "ResultUI", Host.Template("ResultUI"));
			Use(uiManager, "LobbyUI", Template<CDungeonLobbyUI>("LobbyUI").gameObject);

			CTitleUI title = Template<CTitleUI>("TitleUI");
			CStartFreeGem60 gift = Template<CStartFreeGem60>("StartFreeGem60");
			Use(gift, "pleaseReview", Template<CPleaseReview>("PleaseReview").gameObject);
			Use(title, "shopPopPrefab", shopPop);
			Use(title, "dcEventPopPrefab", Template<CDCEventPop>("DCEventPop").gameObject);
			Use(title, "startFreeGem60", gift.gameObject);
			Use(uiManager, "TitleUI", title.gameObject);

			CMiniMapUI map = Template<CMiniMapUI>("MiniMapUI");
			// Fourteen stage buttons, Button_area_0 to Button_area_13, are made as new children of
			// the map.
			CStageBtn[] stageBtn = new CStageBtn[14];
			for (int i = 0; i < stageBtn.Length; i++)
				stageBtn[i] = Child(map.transform, "Button_area_" + i).AddComponent<CStageBtn>();
			Use(map, "stageBtn", stageBtn);
			Under(map.popPanel, map, "popBg", "stageName");
			// The difficulty toggles, one group: toggle i shows the i-th row of waves (easy, hard, hell).
			string[] rows = { "easyWaveBtn", "hardWaveBtn", "hellWaveBtn" };
			UIToggle[] difficulty = new UIToggle[3];
			for (int i = 0; i < difficulty.Length; i++)
			{
				// Group 2 makes the three toggles exclusive, so choosing one difficulty turns the
				// others off.
				difficulty[i] = Child(map.popPanel.transform, "difficultModeBtn[" + i + "]").AddComponent<UIToggle>();
				difficulty[i].group = 2;
				map.difficultModeBtnTxt[i].transform.parent = difficulty[i].transform;
				// The row name drops Btn for s, so easyWaveBtn finds easyWaves.
				GameObject row = Child(map.popPanel.transform, rows[i].Replace("Btn", "s"));
				difficulty[i].gameObject.AddComponent<UIToggledObjects>().activate = new[] { row };
				// The wave array field named by the row is filled in place, so it must already
				// have its length; each slot gets a new child such as hardWaveBtn[0].
				CWaveBtn[] wave = (CWaveBtn[])map.GetType().GetField(rows[i]).GetValue(map);
				for (int j = 0; j < wave.Length; j++)
					wave[j] = Child(row.transform, rows[i] + "[" + j + "]").AddComponent<CWaveBtn>();
			}
			Use(map, "difficultModeBtn", difficulty);
			Under(map.reportKingPopPanel, map, "medalNum", "reportKingPopWarningTxt", "reportKingPopOkTxt", "reportKingPopCancelTxt", "reportKingPopTotalLevelTxt", "reportKingPopTitleTxt", "reportKingPopOkBtn");
			Under(map.chestAni, map, "rewardPopGem", "rewardPopCoin", "rewardPopTxt");
			Under(map.noAdInfoPanel, map, "noAdInfoTxt");
			Use(map, "shopPopPrefab", shopPop);
			Use(map, "reportEvent", reportEvent);
			Use(uiManager, "MiniMapUI", map.gameObject);

			CGameUI gameUI = Template<CGameUI>("GameUI");
			CGameUiLanTrans lanTrans = gameUI.gameObject.AddComponent<CGameUiLanTrans>();
			Under(gameUI.popNextWnd, gameUI, "popClearMsg", "NextBtn", "rewardTxt", "starAni", "rewardBtn", "rewardAni", "rewardPopGem", "rewardPopCoin", "rewardPopTxt");
			// The label field of lanTrans gets a new UILabel on the reward text object.
			Use(lanTrans, "rewardTxt", gameUI.rewardTxt.AddComponent<UILabel>());
			Under(gameUI.helpCreateUnit, gameUI, "helpCreateUnitTxt");
			Under(gameUI.helpUpgUnit, gameUI, "helpUpgUnitTxt");
			// These fields are read from lanTrans, not from gameUI.
			Under(gameUI.pauseUI, lanTrans, "pausedTxt", "resusumBtnTxt", "retryBtnTxt", "exitBtnTxt");
			Under(gameUI.noAdInfoPanel, lanTrans, "noAdInfoTxt");
			Use(gameUI, "unitSlotPrefab", Template<CUnitBtn>("UnitSlot").gameObject);
			Use(gameUI, "artifactItemPrefab", Template<CArtifactItem>("ArtifactItem").gameObject);
			Use(gameUI, "eftGetArtifact", Template<CEftGetArtifact>("EftGetArtifact").gameObject);
			// One upgrade button a kind of upgrade; the sixth slot holds none.
			foreach (GameObject slot in gameUI.upgBtnListSlot.Take(System.Enum.GetValues(typeof(enumUpgrade)).Length))
				slot.AddComponent<CUpgradeBtn>();
			// Slot i gets skill type i + 1, so slot 0 holds type 1, matching the type - 1 indexing
			// in CGameMode.
			for (int i = 0; i < gameUI.skillBtnListSlot.Length; i++)
				gameUI.skillBtnListSlot[i].AddComponent<CSkillBtn>().skillType = (enumSkillType)(i + 1);
			GameObject goldBtn = new GameObject("Button_goldDrop");
			goldBtn.transform.parent = gameUI.shopUiGrid.transform;
			goldBtn.AddComponent<CGoldDropBtn>();
			string[] toggles = { "unit", "upgrade", "shop", "artifact", "skill" };
			foreach (string name in toggles)
				gameUI.transform.FindChild("BottomUI/Anchor_bottomLeft/Panel/Toggle_" + name).GetComponent<UIToggle>().group = 1;
			gameUI.transform.FindChild("BottomUI/Anchor_bottomLeft/Panel/Toggle_unit").GetComponent<UIToggle>().value = true;
			// The wave-cleared popup stays hidden until EndStage shows it.
			gameUI.popNextWnd.SetActive(false);
			Use(uiManager, "GameUI", gameUI.gameObject);

			// Help screens, the background and effects are registered under these paths instead of
			// being set into template fields.
			Host.Register("UI/Prefabs/HelpUI_Ko", Template<CHelpUI>("HelpUI_Ko").gameObject);
			Host.Register("UI/Prefabs/HelpUI_En", Template<CHelpUI>("HelpUI_En").gameObject);
			Host.Register("Prefabs/Bg/bg_1", Host.Template("bg_1"));
			foreach (string name in new[] { "heal", "miss", "lifeUp", "changeVamp", "blood", "spear", "critical", "spellCurse", "cannonballBoom", "destroyBuilding", "curse", "frozen" })
				Host.Register("effect/eftPrefab_" + name, Host.Template("eftPrefab_" + name));
		}

		static T Template<T>(string name) where T : Component
		{
			// A host template with T added; the component is returned and its object is reached by
			// gameObject.
			return Host.Template(name).AddComponent<T>();
		}

		static T Mode<T>(GameObject modeControl, string name) where T : Component
		{
			GameObject mode = new GameObject(name);
			mode.transform.parent = modeControl.transform;
			return mode.AddComponent<T>();
		}

		static GameObject Coin(string name, CCoinDrop.enumCoinType type)
		{
			CCoinDrop coin = Template<CCoinDrop>(name);
			coin.type = type;
			return coin.gameObject;
		}

		/// <summary>
		/// A new empty object under parent, used where the scene needs a named slot.
		/// </summary>
		static GameObject Child(Transform parent, string name)
		{
			GameObject child = new GameObject(name);
			child.transform.parent = parent;
			return child;
		}

		/// <summary>Puts the parts that fields name under the part they belong to.</summary>
		static void Under(GameObject parent, Component c, params string[] fields)
		{
			foreach (string field in fields)
			{
				// A public field is read by name; an array value moves each element, a single
				// value is wrapped, and each part is a Component's object or a GameObject.
				object value = c.GetType().GetField(field).GetValue(c);
				foreach (object part in value as System.Array ?? new[] { value })
					(part is Component ? ((Component)part).gameObject : (GameObject)part).transform.parent = parent.transform;
			}
		}

		/// <summary>Sets a field the scene file fills, in place of the authored part made for it.</summary>
		static void Use(Component c, string field, object value)
		{
			// An authored direct child named as the field is detached when it differs from value,
			// so only the given object fills the field.
			GameObject part = Host.Walk(c.gameObject).FirstOrDefault(g => g.transform.parent == c.transform && g.name == field);
			if (part != null && !ReferenceEquals(part, value))
				part.transform.parent = null;
			// GetField finds public fields only; the value must fit the field's type or SetValue
			// throws.
			c.GetType().GetField(field).SetValue(c, value);
		}
	}
}

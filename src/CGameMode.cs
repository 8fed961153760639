using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The battle on one lane: the base stands at 0 and the stage's monsters enter one by one at the
/// far end. Units walk toward the monsters and monsters toward the base; a fighter stops at the
/// first foe in reach and hits it once a second, a monster at the base hits the base, and the
/// tower hits the nearest monster once a second. Fighters are plain data; nothing draws them.
/// </summary>
public class CGameMode : CModeObject {
	static CGameMode _instance = null;
	public static CGameMode instance
	{
		get
		{
			if(_instance != null)
				return _instance;
			GameObject mode = GameObject.Find("ModeControl/GameMode");
			if(mode)
			{
				_instance = mode.GetComponent<CGameMode>();
				return _instance;
			}
			return null;
		}
	}

	public CUiManager uiManager;
	public GameObject smallCoin;
	public GameObject bigCoin;
	public GameObject gemCoin;
	public GameObject newWaveEft;

	class CFighter
	{
		public int unitIndex = -1;
		public float x;
		public decimal hp;
		public decimal maxHp;
		public decimal damage;
		public float attackTime;
	}

	const float laneLength = 10.0f;
	const float reach = 0.5f;
	/// <summary>
	/// Indexed by skill type - 1.
	/// </summary>
	enumEffect[] skillEffect = new enumEffect[3] {enumEffect.EUM_BOOM, enumEffect.EUM_CURSED2, enumEffect.EUM_SPELL_CURSE};

	List<CFighter> players = new List<CFighter>();
	List<CFighter> monsters = new List<CFighter>();
	int monsterLeft;
	float monsterTime;
	decimal baseHp;
	decimal maxBaseHp;
	decimal towerDamage;
	float towerTime;
	bool isPlaying;
	CGameUI gameUI;
	enumBannerMode bannerBeforePause;

	public override void Init()
	{
		uiManager.SetUI(UiMode.UM_GAME);
		gameUI = GameObject.Find("UI Root/Camera/GameUI(Clone)").GetComponent<CGameUI>();
		CCommon.isPaused = false;
		CADManager.mode = enumBannerMode.none;
		StartStage();
	}

	public override void Close()
	{
		isPlaying = false;
		players.Clear();
		monsters.Clear();
		CADManager.mode = enumBannerMode.none;
	}

	/// <summary>
	/// Resuming gives back the banner that showed before the pause.
	/// </summary>
	public override void Pause(bool isPause)
	{
		if(isPause && !CCommon.isPaused)
			bannerBeforePause = CADManager.mode;
		CCommon.isPaused = isPause;
		CADManager.mode = isPause ? enumBannerMode.pause : bannerBeforePause;
	}

	/// <summary>
	/// A stage has 3 + stage / 5 monsters, each of strength stage * (1 + difficulty): 20 hit
	/// points and 2 damage per strength.
	/// </summary>
	void StartStage()
	{
		CCommon.Calc();
		players.Clear();
		monsters.Clear();
		monsterLeft = 3 + CCommon.curStage / 5;
		monsterTime = 0;
		CalcBaseAndTower();
		baseHp = maxBaseHp;
		CCommon.curMeat = CCommon.maxMeat;
		CCommon.foodTime = CCommon.maxFoodTime;
		CCommon.gameTime = 0;
		isPlaying = true;

		GameObject eft = Instantiate(newWaveEft) as GameObject;
		eft.transform.parent = GameObject.Find("UI Root/Camera").transform;
		eft.GetComponent<CNewWaveEft>().SetText(CCommon.curStage);
		Destroy(eft, 2.0f);
	}

	void Update()
	{
		if(!isPlaying || CCommon.isPaused)
			return;

		float dt = Time.deltaTime;
		CCommon.gameTime += dt;
		if(CCommon.curMeat < CCommon.maxMeat)
		{
			CCommon.foodTime -= dt;
			if(CCommon.foodTime <= 0)
			{
				CCommon.curMeat++;
				CCommon.foodTime = CCommon.maxFoodTime;
			}
		}
		foreach(CUnit unit in CCommon.unitList)
		{
			if(unit.coolTime > 0)
				unit.coolTime -= dt;
		}
		foreach(CSkill skill in CCommon.skill)
		{
			if(skill.coolTime > 0)
				skill.coolTime -= dt;
		}

		monsterTime -= dt;
		if(monsterLeft > 0 && monsterTime <= 0)
		{
			int strength = CCommon.curStage * (1 + (int)CCommon.difficulty);
			CFighter monster = new CFighter();
			monster.x = laneLength;
			monster.hp = monster.maxHp = 20 * strength;
			monster.damage = 2 * strength;
			monsters.Add(monster);
			monsterLeft--;
			monsterTime = 2.0f;
		}

		foreach(CFighter player in players)
			Act(player, monsters, players, 1, dt);
		foreach(CFighter monster in monsters)
			Act(monster, players, monsters, -1, dt);

		towerTime -= dt;
		if(towerTime <= 0 && monsters.Count > 0)
		{
			towerTime = 1.0f;
			CFighter target = monsters[0];
			foreach(CFighter monster in monsters)
			{
				if(monster.x < target.x)
					target = monster;
			}
			target.hp -= towerDamage;
		}

		players.RemoveAll(p => p.hp <= 0);
		foreach(CFighter monster in monsters.FindAll(m => m.hp <= 0))
		{
			monsters.Remove(monster);
			DropCoin(monster);
		}

		if(baseHp <= 0)
		{
			isPlaying = false;
			CCommon.Save();
			gameUI.SendMessage("gameover");
		}
		else if(monsterLeft == 0 && monsters.Count == 0)
		{
			EndStage();
		}
	}

	/// <summary>
	/// Walks along dir until a foe is in reach (or, for a monster, the base), then hits once a
	/// second. Unit 4 heals the weakest friend in reach instead of hitting.
	/// </summary>
	void Act(CFighter f, List<CFighter> foes, List<CFighter> friends, float dir, float dt)
	{
		f.attackTime -= dt;
		CFighter foe = foes.Find(o => Mathf.Abs(o.x - f.x) <= reach);
		bool atBase = dir < 0 && f.x <= 0;
		if(foe == null && !atBase)
		{
			f.x += dir * dt;
			return;
		}
		if(f.attackTime > 0)
			return;
		f.attackTime = 1.0f;

		if(f.unitIndex == 4)
		{
			CFighter weakest = null;
			foreach(CFighter friend in friends)
			{
				if(Mathf.Abs(friend.x - f.x) <= reach && friend.hp < friend.maxHp && (weakest == null || friend.hp < weakest.hp))
					weakest = friend;
			}
			if(weakest != null)
				weakest.hp = weakest.hp + f.damage > weakest.maxHp ? weakest.maxHp : weakest.hp + f.damage;
		}
		else if(foe != null)
		{
			foe.hp -= f.damage;
		}
		else
		{
			baseHp -= f.damage;
		}
	}

	/// <summary>
	/// A killed monster drops a coin of goldDrop, the stage's last one a big coin, and now and
	/// then a gem coin of one gem. In the dungeon each kill adds its gold to the score.
	/// </summary>
	void DropCoin(CFighter monster)
	{
		Vector3 pos = new Vector3(monster.x - laneLength / 2, 1.0f, 0.0f);
		bool isLast = monsterLeft == 0 && monsters.Count == 0;
		GameObject coin = CObjectPool.instance.GetObject(isLast ? bigCoin : smallCoin, pos, Quaternion.identity, 7.0f);
		coin.GetComponent<CCoinDrop>().SetGold(CCommon.goldDrop);
		if(Random.value < 0.05f)
		{
			GameObject gem = CObjectPool.instance.GetObject(gemCoin, pos, Quaternion.identity, 7.0f);
			gem.GetComponent<CCoinDrop>().SetGold(1);
		}
		if(CCommon.isDungeonMode)
		{
			CCommon.dungeonScore += CCommon.goldDrop;
		}
	}

	/// <summary>
	/// Stars by the base's hit points left: over two thirds 3, over one third 2, else 1. The
	/// dungeon starts its next wave at once instead.
	/// </summary>
	void EndStage()
	{
		if(CCommon.isDungeonMode)
		{
			CCommon.curStage++;
			StartStage();
			return;
		}

		isPlaying = false;
		int star = 1;
		if(baseHp * 3 > maxBaseHp * 2)
			star = 3;
		else if(baseHp * 3 > maxBaseHp)
			star = 2;

		int row = (int)CCommon.difficulty;
		if(CCommon.starCollect[row, CCommon.curStage - 1] < star)
			CCommon.starCollect[row, CCommon.curStage - 1] = star;
		if(CCommon.curStage == CCommon.maxStage)
			CCommon.maxStage++;
		CCommon.playCnt++;
		CCommon.Save();

		gameUI.SetActivePopNextWnd(true, CCommon.curStage, star);
		CADManager.mode = enumBannerMode.result;
	}

	/// <summary>
	/// Hides the wave-cleared popup and starts stage curStage + 1.
	/// </summary>
	public void SetEndWave()
	{
		gameUI.popNextWnd.SetActive(false);
		CADManager.mode = enumBannerMode.none;
		CCommon.curStage++;
		StartStage();
	}

	public void Retry()
	{
		SetEndWave();
	}

	/// <summary>
	/// Base: 100 + 1000 hit points per baseUp level, keeping the damage taken; tower: 5 + 50
	/// damage per bowTower level.
	/// </summary>
	public void CalcBaseAndTower()
	{
		decimal newMaxHp = 100 + 1000 * CCommon.upgrade[(int)enumUpgrade.baseUp].level;
		baseHp += newMaxHp - maxBaseHp;
		maxBaseHp = newMaxHp;
		towerDamage = 5 + 50 * CCommon.upgrade[(int)enumUpgrade.bowTower].level;
	}

	public void UseSkill(enumSkillType type)
	{
		CSkill skill = CCommon.skill[(int)type - 1];
		if(skill.level == 0 || skill.coolTime > 0)
			return;
		foreach(CFighter monster in monsters)
		{
			monster.hp -= skill.value;
		}
		skill.coolTime = skill.coolTimeMax;
		CEffectManager.instance.CreateEffect(skillEffect[(int)type - 1], new Vector3(0, 1, 0), new Vector3(1, 1, 1));
	}

	/// <summary>
	/// Spends the unit's food and sends it in at the base; without the meat nothing is added.
	/// </summary>
	public void CreatePlayer(int unitIndex)
	{
		CUnit unit = CCommon.unitList[unitIndex];
		if(CCommon.curMeat < unit.food)
			return;
		CCommon.curMeat -= unit.food;
		CFighter player = new CFighter();
		player.unitIndex = unitIndex;
		player.hp = player.maxHp = unit.defense;
		player.damage = unit.damage;
		players.Add(player);
	}
}

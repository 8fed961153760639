/*
 * Drives one skill button and its upgrade control. Start sets the localized skill name from
 * skillType. UpdateData refreshes everything else from the values it is given: whether the skill
 * and upgrade buttons are usable, the labels, the cooldown gauge and CCommon.availableFlag[3].
 * OnBtnMe fires the skill through CGameMode.instance. OnUpgradeBtn spends gold to raise the skill
 * level, then recalculates and saves. The skill's slot in CCommon.skill is (int)skillType-1, so
 * skill enum values are expected to start at 1.
 */
using UnityEngine;

public class CSkillBtn : MonoBehaviour {

		public enumSkillType skillType;
		public UILabel 	name;
		public UILabel 	dmg;
		public UILabel coolTime;
		public UIButton		upBtn;
		public UILabel  btnName;
		public UILabel 	price;
		public UILabel 	level;

		private decimal upgradePrice;
		public UISlider coolTimeGauge;
		private decimal value;

		// Use this for initialization
		void Start () {

				if(skillType == enumSkillType.ST_METEOR)
						name.text = CDataBase.getText(85);
				
				if(skillType == enumSkillType.ST_ICEFIELD)
						name.text = CDataBase.getText(86);
				
				if(skillType == enumSkillType.ST_TORNADO)
						name.text = CDataBase.getText(87);

				btnName.trueTypeFont = CCommon.SetFont();

		}

		public void SetData(	int lv,
		                    decimal dmg,
		                    float cool,
		                    decimal price)
		{
		

		}

		public void UpdateData(	int lv,
		                    	decimal dmg,
		                    	float cool,
		                    	float coolMax,
		                   		decimal price)
		{
				// availableFlag[3] is cleared when gold is short, but set only when gold suffices
				// and the skill is below max level; in any other case it keeps its previous value.
				if(CCommon.curGold < price)
					{
							SetEnableUpBtn(false);
							CCommon.availableFlag[3] = false;
					}
				else
					{
							if(CCommon.skill[(int)skillType-1].level < CCommon.skill[(int)skillType-1].maxLevel )
									CCommon.availableFlag[3] = true;

							SetEnableUpBtn(true);
					}

				// Level 0 means not yet learned: the skill stays disabled and the label uses text
				// 34. Otherwise the skill is usable only once the cooldown has reached 0.
				if(lv == 0)
					{
							SetEnableSkill(false);
							btnName.text = CDataBase.getText(34);
					}
				else
					{
							if(cool > 0.0f)
									SetEnableSkill(false);
							else
									SetEnableSkill(true);
								
							btnName.text = CDataBase.getText(33);
					}

				if(CCommon.skill[(int)skillType-1].level >= CCommon.skill[(int)skillType-1].maxLevel)
						{
								// At max level the upgrade button is hidden; nothing here shows it
								// again.
								upBtn.gameObject.SetActive(false);
						}
				
				// Gauge fill grows as the cooldown runs out: cool 15 of coolMax 60 gives 0.75, and
				// cool 0 gives a full gauge.
				UpdateCoolTimeGauge( 1.0f-cool/coolMax);
				
				upgradePrice	=	price;
				value		=	dmg;
				
				SetLevelTxt(lv);
				SetDmgTxt(dmg);
				SetCoolTxt(cool);
				SetPrice(price);

				
		}

		void SetLevelTxt(int _lv)
		{
				if(_lv == 0)
						level.text = string.Empty;
				else
						level.text = "LV." + _lv;
		}

		void SetDmgTxt(decimal _dmg)
		{
				dmg.text = _dmg.ToString("#,##0");
		}

		void SetCoolTxt(float _cool)
		{

				// The cast binds to _cool before the integer division, so 125.7 becomes 125 and
				// then "02:05".
				coolTime.text = ((int)_cool/60).ToString("D2") + ":" + ((int)_cool%60).ToString("D2");

		}

		void SetPrice(decimal _price)
		{
				price.text = _price.ToString("#,##0");

		}
		
		public void SetEnableSkill(bool _flag)
		{
				gameObject.GetComponent<UIButton>().isEnabled = _flag;
				if(_flag)
					{
								dmg.color = new Color(1.0f,1.0f,1.0f);
								coolTime.color = new Color(1.0f,1.0f,1.0f);
					


					}
				else
					{
								dmg.color = new Color(0.7f,0.7f,0.7f);
								coolTime.color = new Color(0.7f,0.7f,0.7f);
					}
		}

		public void SetEnableUpBtn (bool _flag )
		{
				upBtn.isEnabled = _flag;

				if(_flag)
						price.color = new Color(0,0,0,1);
				else
						price.color = new Color(1,0,0,1);

		}


		public void UpdateCoolTimeGauge (float _value )
		{
				coolTimeGauge.value = _value;
		}





		public void OnBtnMe ()
		{
				CGameMode.instance.UseSkill(skillType);
		}

		public void OnUpgradeBtn ()
		{
				// Cost is read from CCommon.skill[...].levelCost, not from the price last passed
				// to UpdateData. Gold is deducted and the level raised before CCommon.Calc and
				// CCommon.Save run on the updated state.
				if(CCommon.curGold >= CCommon.skill[(int)skillType-1].levelCost)
					{
							CCommon.curGold -= CCommon.skill[(int)skillType-1].levelCost;
							CCommon.skill[(int)skillType-1].level ++;
		
							CCommon.Calc();
		
							if(skillType == enumSkillType.ST_METEOR)
									 Debug.Log("UP METEOR");
		
							if(skillType == enumSkillType.ST_ICEFIELD)
									Debug.Log("UP ICEFIELD");
		
							if(skillType == enumSkillType.ST_TORNADO)
									Debug.Log("UP TORNADO");
		
							CCommon.Save();
					}
		}
}

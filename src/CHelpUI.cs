/*
 * Help popup that fills its labels with localized text on start and closes by button or by Escape.
 * Closing clears CCommon.isActiveHelpPop and destroys the popup's object.
 */
using UnityEngine;

public class CHelpUI : MonoBehaviour {
	public UILabel popTitleTxt;
	public UILabel howToPlayTitleTxt;
	public UILabel howToPlayTxt;
	public UILabel heroTitleTxt;
	public UILabel[] heroNameTxt = new UILabel[8];
	public UILabel[] heroInfoTxt = new UILabel[8];
	public UILabel skillTitleTxt;
	public UILabel[] skillNameTxt = new UILabel[3];
	public UILabel[] skillInfoTxt = new UILabel[3];
	public UILabel upgradeTitleTxt;
	public UILabel upgradeTxt;

	// Use this for initialization
	void Start ()
	{
		popTitleTxt.text = CDataBase.getText(70);
		howToPlayTitleTxt.text = CDataBase.getText(71);
		howToPlayTxt.text = CDataBase.getText(75);
		
		heroTitleTxt.text = CDataBase.getText(72);
		// Hero name ids run 62 to 69 and description ids 76 to 83 for the eight labels;
		// heroInfoTxt must be at least as long as heroNameTxt.
		for (int i = 0; i < heroNameTxt.Length ; i++)
		{
			heroNameTxt[i].text = CDataBase.getText(62 + i);
			heroInfoTxt[i].text = CDataBase.getText(76 + i);
		}
		skillTitleTxt.text = CDataBase.getText(74);
		for (int i = 0; i < skillNameTxt.Length; i++)
		{
			// Skill names use ids 85 to 87 and descriptions use 88 to 90.
			skillNameTxt[i].text = CDataBase.getText(85 + i);
			skillInfoTxt[i].text = CDataBase.getText(88 + i);
		}
		upgradeTitleTxt.text = CDataBase.getText(73);
		upgradeTxt.text = CDataBase.getText(84);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyUp(KeyCode.Escape) == true)
		{
			if(CCommon.isActiveHelpPop == true)
			{
				OnCloseBtn();
			}
		}
	}

	public void OnCloseBtn()
	{
		CCommon.isActiveHelpPop = false;
		Destroy(this.gameObject);
	}
}

/*
 * Fills the in-game interface labels with localized text once, when the component starts. Each
 * label gets the string whose id is fixed in code, read through CDataBase.getText, and most labels
 * also get the font returned by CCommon.SetFont. Update does nothing, so the labels are not
 * refreshed later.
 */
using UnityEngine;

public class CGameUiLanTrans : MonoBehaviour {

	/// <summary>
	/// Each tab has two labels, indexed 0 and 1, and both get the same font and text; the loop in
	/// Start assumes every one of these arrays holds at least two assigned entries.
	/// </summary>
	public UILabel[] toggleHeroBtnTxt = new UILabel[2];
	public UILabel[] toggleSkillBtnTxt = new UILabel[2];
	public UILabel[] toggleUpgradeBtnTxt = new UILabel[2];
	public UILabel[] toggleArtifactBtnTxt = new UILabel[2];
	public UILabel[] toggleShopBtnTxt = new UILabel[2];
	public UILabel upgradeSpeedBtnTxt;
	public UILabel upgradeMaxBtnTxt;
	public UILabel upgradeGainBtnTxt;
	public UILabel upgradeBaseBtnTxt;
	public UILabel upgradeBowTowerBtnTxt;
	public UILabel rewardTxt;
	public UILabel pausedTxt;
	public UILabel noAdInfoTxt;
	public UILabel resusumBtnTxt;
	public UILabel retryBtnTxt;
	public UILabel exitBtnTxt;

	public Font jpFont;
	public Font defaultFont;

	// Use this for initialization
	void Start ()
	{
		//폰트 설정 
		for (int i = 0; i < 2; i++)
		{
			toggleHeroBtnTxt[i].trueTypeFont = CCommon.SetFont();
			toggleSkillBtnTxt[i].trueTypeFont = CCommon.SetFont();
			toggleUpgradeBtnTxt[i].trueTypeFont = CCommon.SetFont();
			toggleArtifactBtnTxt[i].trueTypeFont = CCommon.SetFont();
			toggleShopBtnTxt[i].trueTypeFont = CCommon.SetFont();

			toggleHeroBtnTxt[i].text = CDataBase.getText(28);
			toggleSkillBtnTxt[i].text = CDataBase.getText(29);
			toggleUpgradeBtnTxt[i].text = CDataBase.getText(30);
			toggleArtifactBtnTxt[i].text = CDataBase.getText(31);
			toggleShopBtnTxt[i].text = CDataBase.getText(32);
		}

		rewardTxt.trueTypeFont = CCommon.SetFont();
		rewardTxt.text = CDataBase.getText(43);
		
		pausedTxt.trueTypeFont = CCommon.SetFont();
		pausedTxt.text = CDataBase.getText(47);

		resusumBtnTxt.trueTypeFont = CCommon.SetFont();
		retryBtnTxt.trueTypeFont = CCommon.SetFont();
		exitBtnTxt.trueTypeFont = CCommon.SetFont();
		resusumBtnTxt.text = CDataBase.getText(46);
		retryBtnTxt.text = CDataBase.getText(45);
		exitBtnTxt.text = CDataBase.getText(44);
		// The no-ad info label and the five upgrade labels only get their text here; their font
		// stays as set on the label itself.
		noAdInfoTxt.text = CDataBase.getText(123);
		
		upgradeSpeedBtnTxt.text = CDataBase.getText(35);
		upgradeMaxBtnTxt.text = CDataBase.getText(36);
		upgradeGainBtnTxt.text = CDataBase.getText(37);
		upgradeBaseBtnTxt.text = CDataBase.getText(38);
		upgradeBowTowerBtnTxt.text = CDataBase.getText(39);
	}
	// Update is called once per frame
	void Update ()
	{
	}

}

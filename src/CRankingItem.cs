/*
 * Fills one leaderboard row: UpdateRankItem writes the rank, name and score into the three labels,
 * then restyles the row's own sprite and labels so ranks 1, 2 and 3 each get their own colors and
 * larger rank font, and every other rank shares one gray style.
 */
using UnityEngine;

public class CRankingItem : MonoBehaviour {

	public UILabel RankText;
	public UILabel playerNameTxt;
	public UILabel scoreTxt;

	void Start () {

	}
	
	void Update () {
	
	}

	public void UpdateRankItem(int _rank ,string _name ,decimal _score)
	{
				SetRankText (_rank);
				SetTxtStyle (_rank);
				SetPlayerName (_name); 
				SetScore (_score);
	}

	void SetPlayerName ( string _name)
	{
				playerNameTxt.text = _name;
	}

	void SetScore ( decimal _score)
	{
				// The "#,##0" format rounds to a whole number and groups thousands using the
				// current culture, e.g. 1234567.8 becomes "1,234,568".
				scoreTxt.text = _score.ToString("#,##0");
	}

	void SetRankText (int _rank)
	{
				RankText.text = _rank.ToString ();
	}

	void SetTxtStyle (int _rank)
		{
				// Only exact ranks 1–3 are special; any other value, including 0 or negatives,
				// falls to the gray style. Each branch needs a UISprite on this same GameObject,
				// because GetComponent returns null otherwise and the color assignment throws.
				if(_rank == 1)
					{
								gameObject.GetComponent<UISprite>().color = new Color(1.0f,0.72f,0.0f);
								scoreTxt.color = new Color(1.0f,1.0f,1.0f) ;
								scoreTxt.effectColor = new Color(0.0f,0.0f,0.0f) ;
								RankText.color = new Color(1.0f,0.72f,0.0f);
								RankText.fontSize = 75;
					}
				else if(_rank == 2)
					{
								gameObject.GetComponent<UISprite>().color = new Color(0.9f,0.9f,0.9f);
								scoreTxt.color = new Color(1.0f,0.72f,0.0f) ;
								scoreTxt.effectColor = new Color(0.0f,0.0f,0.0f) ;
								RankText.color = new Color(0.9f,0.9f,0.9f);
								RankText.fontSize =72;
					}
				else if(_rank == 3)
					{
								gameObject.GetComponent<UISprite>().color = new Color(1.0f,0.5f,0.0f);
								scoreTxt.color = new Color(1.0f,1.0f,1.0f) ;
								scoreTxt.effectColor = new Color(0.0f,0.0f,0.0f) ;
								RankText.color = new Color(1.0f,0.5f,0.0f);
								RankText.fontSize = 68;
					}
				else
					{
								// The default style reverses the score contrast: dark score text
								// with a white outline, where the top three use a black outline.
								gameObject.GetComponent<UISprite>().color = new Color(0.6f,0.6f,0.6f);
								scoreTxt.color = new Color(0.2f,0.2f,0.2f) ;
								scoreTxt.effectColor = new Color(1.0f,1.0f,1.0f) ;
								RankText.color = new Color(0.8f,0.8f,0.8f);
								RankText.fontSize = 60;
					}
	}
}

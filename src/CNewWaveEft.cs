using UnityEngine;

public class CNewWaveEft : MonoBehaviour {

	public UILabel			wave;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void SetText(int _wave)
	{
		string tempStr = CDataBase.getText(131);
		wave.trueTypeFont = CCommon.SetFont();
		// The wave number is appended directly after the localized prefix, with no separator added
		// here.
		wave.text =	tempStr + _wave;
	}
}

/*
 * Shows a wave number on its label; on click it sets that wave as CCommon.curStage, turns dungeon
 * mode off, and sends "Set" with "GameMode" to ModeControl when found.
 */
using UnityEngine;


public class CStartBtn : MonoBehaviour {

		public UILabel stageTxt;
		private int wave;

	// Use this for initialization
		void Start () {
		
		}
		
		// Update is called once per frame
		void Update () {
		
		}

		public void SetStage(int _wave)
		{
				wave = _wave;
				stageTxt.text = _wave.ToString();
		}

		public void OnBtnME ()
		{
				CCommon.curStage = wave;
				CCommon.isDungeonMode = false;
				GameObject obj = GameObject.Find("ModeControl");
				if(obj != null)
					{
							obj.SendMessage("Set","GameMode");
					}
		}
}

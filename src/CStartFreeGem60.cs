/*
 * Shows a one-time gem gift popup. Start credits 60 gems when CCommon.isFree is set and 100
 * otherwise, saves, and marks the popup active. The OK button or Escape reverses the window tween,
 * then after 0.1 s spawns the review prefab under the UI camera and destroys itself.
 */
using UnityEngine;

public class CStartFreeGem60 : MonoBehaviour {

		public GameObject bg;
		public TweenPosition popWnd;
		public UILabel txt;
		public UILabel gemQntyTxt;
		public GameObject pleaseReview;


		// Use this for initialization
		void Start () {
				CCommon.kingsGift = true;
				CCommon.kingsGift2 = true;

				if(CCommon.isFree)
					{
							CCommon.curGem += 60;
						
							SetGemQntyTxt(60);
					}
				else
					{
							CCommon.curGem += 100;
							SetGemQntyTxt(100);
					}

				CCommon.Save();
				txt.text = CDataBase.getText(130);

				CCommon.isActiveKingsGiftPop = true;
		}
		
		// Update is called once per frame
		void Update () {
				if(Input.GetKeyUp(KeyCode.Escape))
						OnOkBtn();
		}

		void ClosePop()
		{
				// Destroy takes effect at the end of the frame, so the bg.SetActive call below
				// still runs.
				Destroy (gameObject);
				bg.SetActive(false);
		}

		void SetGemQntyTxt( int num)
		{
				gemQntyTxt.text = "X " + num;
		}

		void ActivePleaseReview()
		{
				GameObject obj = Instantiate(pleaseReview) as GameObject;
				GameObject uiRoot = GameObject.Find("UI Root/Camera");
				// Parent first, then reset the local position and scale, so the prefab sits
				// centered at unit scale under the camera.
				obj.transform.parent = uiRoot.transform;
				obj.transform.localPosition 	= Vector3.zero;
				obj.transform.localScale 		= new Vector3(1.0f,1.0f,1.0f);

		}

		public void OnOkBtn()
		{
				CCommon.isActiveKingsGiftPop = false;

				popWnd.PlayReverse();

				Invoke ("ActivePleaseReview" , 0.1f );
				Invoke ("ClosePop" 	, 0.1f );
		}
}

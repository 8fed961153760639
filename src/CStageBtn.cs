/*
 * Handles one area button on the stage-select minimap. SetStageIndex looks up the CMiniMapUI
 * instance by scene path and sets the selected start stage from this GameObject's name:
 * Button_area_N selects stage N*10 for N from 0 to 13, and any other name leaves the selection
 * unchanged. ChangeLockStage switches the button between locked and unlocked display.
 */
using UnityEngine;


public class CStageBtn : MonoBehaviour {


		public GameObject stageNum;
		public GameObject lockImg;
		

		void Start()
		{


		}

		void Update()
		{

		}
		//이벤트 핸들러.
		public void SetStageIndex()
		{
				// Requires an object at exactly this path with a CMiniMapUI; otherwise mm is null
				// and the calls below throw.
				CMiniMapUI 	mm = GameObject.Find("UI Root/Camera/MiniMapUI(Clone)").GetComponent<CMiniMapUI>();

				if(gameObject.name == "Button_area_0")
						mm.SetSelectStageIndex(0);
		
				if(gameObject.name == "Button_area_1")
						mm.SetSelectStageIndex(10);

				if(gameObject.name == "Button_area_2")
						mm.SetSelectStageIndex(20);

				if(gameObject.name == "Button_area_3")
						mm.SetSelectStageIndex(30);
		
				if(gameObject.name == "Button_area_4")
						mm.SetSelectStageIndex(40);

				if(gameObject.name == "Button_area_5")
						mm.SetSelectStageIndex(50);
		
				if(gameObject.name == "Button_area_6")
						mm.SetSelectStageIndex(60);

				if(gameObject.name == "Button_area_7")
						mm.SetSelectStageIndex(70);
		
				if(gameObject.name == "Button_area_8")
						mm.SetSelectStageIndex(80);

				if(gameObject.name == "Button_area_9")
						mm.SetSelectStageIndex(90);

				if(gameObject.name == "Button_area_10")
						mm.SetSelectStageIndex(100);

				if(gameObject.name == "Button_area_11")
						mm.SetSelectStageIndex(110);

				if(gameObject.name == "Button_area_12")
						mm.SetSelectStageIndex(120);

				if(gameObject.name == "Button_area_13")
						mm.SetSelectStageIndex(130);						

				Debug.Log("MaxWave : " + CCommon.maxStage);
				Debug.Log("On stage Btn : " + mm.GetSelectStageIndex());

		}

		public void ChangeLockStage( bool flag)
		{
				// The stage number is hidden in both states; only the lock image and button
				// enablement follow flag.
				stageNum.SetActive(false);
				lockImg.SetActive(flag);

				gameObject.GetComponent<UIButton>().isEnabled = !flag;
		}

}

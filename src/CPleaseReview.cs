/*
 * Review-request popup that sets its text on start and closes by button or by Escape, using a
 * reverse tween and destroying itself 0.1 s later.
 */
using UnityEngine;

public class CPleaseReview : MonoBehaviour {

	public GameObject bg;
	public TweenPosition popWnd;
	public UILabel txt;

	// Use this for initialization
	void Start ()
	{
		txt.text = CDataBase.getText(152);
	}

	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyUp(KeyCode.Escape) == true)
		{
			OnCloseBtn();
		}
	}

	void ClosePop()
	{
		Destroy(gameObject);
		bg.SetActive(false);
	}

	public void OnCloseBtn()
	{
		popWnd.PlayReverse();

		Invoke("ClosePop", 0.1f);
	}


	public void OnOkBtn()
	{
		// The OK button opens a store page chosen by platform and by whether the build is free. A
		// free build on iPhone opens nothing, and other platforms get the same page as the paid
		// Android branch. The popup closes in every case.
		if(Application.platform	== 	RuntimePlatform.Android)
		{
			if(CCommon.isFree == true)
			{
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.daltatia.dotherofree");	
			}
			else
			{
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.daltatia.dothero");	
			}
			
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if(CCommon.isFree == true)
			{
			}
			else
			{
				Application.OpenURL("https://itunes.apple.com/us/app/dots-heros/id1024939633?l=ko&ls=1&mt=8");	
			}
		}
		else
		{
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.daltatia.dothero");
		}
		OnCloseBtn();
	}
}

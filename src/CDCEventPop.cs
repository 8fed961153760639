using UnityEngine;

/// <summary>
/// The discount popup: one of three panels, closed by its button or the back key.
/// </summary>
public class CDCEventPop : MonoBehaviour {
	public GameObject[] panel = new GameObject[3];
	public TweenPosition popWnd;

	void Update()
	{
		if(Input.GetKeyUp(KeyCode.Escape))
			OnCloseBtn();
	}

	public void SetType(int type)
	{
		for(int i = 0; i < panel.Length; i++)
		{
			panel[i].SetActive(i == type);
		}
		popWnd.PlayForward();
	}

	/// <summary>
	/// The flag is cleared with the popup 0.1 s later, so the back key that closes it does not
	/// also reach the screen behind it.
	/// </summary>
	void ClosePop()
	{
		CCommon.isActiveDCEventPop = false;
		Destroy(gameObject);
	}

	public void OnCloseBtn()
	{
		popWnd.PlayReverse();
		Invoke("ClosePop", 0.1f);
	}
}

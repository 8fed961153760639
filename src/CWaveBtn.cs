using UnityEngine;

/// <summary>
/// A wave of the area popup: the button that starts its stage, with a lock and three stars.
/// </summary>
public class CWaveBtn : CStartBtn {
	public GameObject lockImg;
	public GameObject[] star = new GameObject[3];

	public void ChangeLockWave(bool flag)
	{
		lockImg.SetActive(flag);
		gameObject.GetComponent<UIButton>().isEnabled = !flag;
	}

	public void SetStar(int num)
	{
		for(int i = 0; i < star.Length; i++)
		{
			star[i].SetActive(i < num);
		}
	}
}

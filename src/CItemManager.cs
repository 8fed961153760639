/*
 * Adds gems or gold to the shared counts in CCommon. The instance is looked up on the object named
 * "Managers" and then cached.
 */
using UnityEngine;

public class CItemManager : MonoBehaviour {
	static CItemManager _instance = null;
	public static CItemManager instance
	{
		get
		{
			if(_instance != null)
				return _instance;
			GameObject manager = GameObject.Find("Managers");
			if(manager)
			{
				_instance = manager.GetComponent<CItemManager>();
				return _instance;
			}
			return null;
		}
	}

	public void BuyGem(int num)
	{
		CCommon.curGem += num;
	}

	/// <summary>
	/// The gold CGoldDropBtn shows: 10,000,000 plus 10,000,000 for every ten starred stage slots.
	/// </summary>
	public void BuyGold()
	{
		int cnt = 0;
		foreach(int star in CCommon.starCollect)
		{
			if(star > 0)
				cnt++;
		}
		// With 25 starred slots, cnt / 10 is 2, so 10,000,000 + 20,000,000 = 30,000,000 gold is
		// added.
		CCommon.curGold += 10000000 + (cnt / 10) * 10000000;
		CCommon.Save();
	}
}

using UnityEngine;

/// <summary>
/// Asks the store for a gem pack. A paid answer gives the pack's gems and ends the ads; any
/// answer raises inAppProcessEnd so the shop's buttons come back.
/// </summary>
public class CIAPManager {
	static int[] gemQnty = new int[6] {30, 60, 140, 480, 900, 2000};

	public static void Purchase(enumIAP item)
	{
		BillingStore.Purchase(item.ToString(), delegate(bool paid)
		{
			if(paid)
			{
				CCommon.curGem += gemQnty[(int)item];
				CCommon.inAppPurchase = 1;
				CCommon.Save();
			}
			CCommon.inAppProcessEnd = true;
		});
	}
}

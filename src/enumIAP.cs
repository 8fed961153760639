/// <summary>
/// Gem packs: each value's int indexes CIAPManager's gemQnty, and its name is the store product.
/// </summary>
public enum enumIAP
{
	gem30,
	gem60,
	gem140,
	gem480,
	gem900,
	gem2000
}

/// <summary>
/// Sound effects; each name is a clip file under Sound/, loaded by CSoundManager.
/// </summary>
public enum enumSound
{
	dropGem,
	getTicket,
	getGold
}

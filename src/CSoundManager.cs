/*
 * Loads one clip per enumSound at start and plays it at a point, scaled by the game's volume
 * setting. The instance is found and cached from "Managers".
 */
using UnityEngine;

public class CSoundManager : MonoBehaviour {
	static CSoundManager _instance = null;
	public static CSoundManager instance
	{
		get
		{
			if(_instance != null)
				return _instance;
			GameObject manager = GameObject.Find("Managers");
			if(manager)
			{
				_instance = manager.GetComponent<CSoundManager>();
				return _instance;
			}
			return null;
		}
	}

	/// <summary>
	/// One clip per enumSound, loaded from Sound/ by its name.
	/// </summary>
	AudioClip[] clip = new AudioClip[System.Enum.GetValues(typeof(enumSound)).Length];

	void Start()
	{
		for(int i = 0; i < clip.Length; i++)
		{
			// The enum name is the file name, so (enumSound)0 loads Sound/dropGem.
			clip[i] = Resources.Load("Sound/" + (enumSound)i) as AudioClip;
		}
	}

	public void Create(enumSound snd, Vector3 pos, float volume)
	{
		AudioSource.PlayClipAtPoint(clip[(int)snd], pos, volume * CCommon.volume);
	}
}

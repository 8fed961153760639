/*
 * Keeps one background prefab in the scene. Start loads bg_1, and SetBG destroys the previous
 * background before it spawns the new one.
 */
using UnityEngine;

public class CBGManager : MonoBehaviour {
	private static CBGManager _instance = null;	

	public static CBGManager instance
	{
		get	{
			if (_instance != null)
				return _instance;		
			GameObject obj = GameObject.Find("Managers");
			if (obj) {	
				_instance = obj.GetComponent<CBGManager>();
				return _instance;
			}					
			return null;
		}
		set	{			          
		}
	}
	
	// Use this for initialization
	void Start () {
		SetBG("Prefabs/Bg/bg_1");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	GameObject curBG;
	public void SetBG(string fn)
	{
		if( curBG!=null )
			Destroy(curBG);
		
		// The path given to Resources.Load is relative to a Resources folder.
		curBG = (GameObject)Instantiate(Resources.Load(fn),new Vector3(0,0,2),Quaternion.identity );

	}
}

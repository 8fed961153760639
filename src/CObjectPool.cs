using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Reuses inactive copies of a template; each copy given out is taken back (made inactive) after
/// its time.
/// </summary>
public class CObjectPool : MonoBehaviour {
	static CObjectPool _instance = null;
	public static CObjectPool instance
	{
		get
		{
			if(_instance != null)
				return _instance;
			GameObject manager = GameObject.Find("Managers");
			if(manager)
			{
				_instance = manager.GetComponent<CObjectPool>();
				return _instance;
			}
			return null;
		}
	}

	List<GameObject> pool = new List<GameObject>();
	Dictionary<GameObject, float> backTime = new Dictionary<GameObject, float>();

	void Update()
	{
		foreach(GameObject obj in pool)
		{
			if(obj.activeSelf && backTime[obj] <= Time.time)
				obj.SetActive(false);
		}
	}

	public GameObject GetObject(Object original, Vector3 pos, Quaternion rot, float time)
	{
		GameObject obj = pool.Find(o => o != null && !o.activeSelf && o.name == original.name + "(Clone)");
		if(obj == null)
		{
			obj = Instantiate(original, pos, rot) as GameObject;
			pool.Add(obj);
		}
		else
		{
			// Placed before it comes back on, so OnEnable reads the new place.
			obj.transform.position = pos;
			obj.SetActive(true);
		}
		backTime[obj] = Time.time + time;
		return obj;
	}
}

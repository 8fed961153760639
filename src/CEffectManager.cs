/*
 * Spawns visual effect prefabs at a given position and scale, with an optional parent, looking
 * each one up by its enumEffect value in an array that Start fills from Resources. Other code
 * reaches it through the static instance, which lazily finds the component on the GameObject named
 * Managers. CreateEffect takes the object from CObjectPool and passes the lifetime on, while
 * CreateEffectWithoutPool instantiates a fresh copy and schedules its Destroy.
 */
using UnityEngine;

public class CEffectManager : MonoBehaviour {
	static CEffectManager _instance = null;
	public static CEffectManager instance
	{
		get
		{
			// The result is cached only when Managers exists; otherwise null is returned and the
			// search runs again on the next access.
			if(_instance!=null)
			{
				return _instance;
			}
			else
			{			
				GameObject manager = GameObject.Find("Managers");
				if( manager )
				{
					_instance = manager.GetComponent<CEffectManager>();	
					return _instance;
				}
				else
				{
					return null;
				}
			}
		}
		set
		{

		}
	}

	/// <summary>
	/// Slots are indexed by enumEffect value, so every value loaded here must be below 12, and
	/// slots stay null until Start runs.
	/// </summary>
	Object[] effectObj = new Object[12];

	void Start()
	{
		effectObj [(int)enumEffect.EUM_HEAL] = Resources.Load ("effect/eftPrefab_heal");
		effectObj [(int)enumEffect.EUM_MISS] = Resources.Load ("effect/eftPrefab_miss");
		effectObj [(int)enumEffect.EUM_LIFEUP] = Resources.Load ("effect/eftPrefab_lifeUp");
		effectObj [(int)enumEffect.EUM_CHANGEVAMP] = Resources.Load ("effect/eftPrefab_changeVamp");
		effectObj [(int)enumEffect.EUM_BLOOD] = Resources.Load ("effect/eftPrefab_blood");

		effectObj [(int)enumEffect.EUM_SPEAR] = Resources.Load ("effect/eftPrefab_spear");
		effectObj [(int)enumEffect.EUM_CRITICAL] = Resources.Load ("effect/eftPrefab_critical");
		effectObj [(int)enumEffect.EUM_SPELL_CURSE] = Resources.Load ("effect/eftPrefab_spellCurse");
		effectObj [(int)enumEffect.EUM_BOOM] = Resources.Load ("effect/eftPrefab_cannonballBoom");
		effectObj [(int)enumEffect.EUM_BUILDINGDESTORY] = Resources.Load ("effect/eftPrefab_destroyBuilding");
		effectObj [(int)enumEffect.EUM_CURSE] = Resources.Load ("effect/eftPrefab_curse");
		effectObj [(int)enumEffect.EUM_CURSED2] = Resources.Load ("effect/eftPrefab_frozen");
	}

	public void CreateEffectWithoutPool(enumEffect eft, Vector3 pos, Vector3 scale, float time = 1.5f, GameObject parentObj =  null)
	{
		GameObject effectInInstance = (GameObject)Instantiate (effectObj[(int)eft] , pos, Quaternion.identity);
		// Destroy is deferred by time seconds, 1.5 by default, so the object is still live while
		// its scale and parent are set.
		Destroy (effectInInstance, time);
		effectInInstance.transform.localScale = scale;
		if (parentObj != null) 
		{ // 						부모가 있으면 붙여줌
			effectInInstance.transform.parent = parentObj.transform;
		}
		
	}
	
	public void CreateEffect(enumEffect eft, Vector3 pos, Vector3 scale, float time = 1.5f, GameObject parentObj =  null)
	{
		GameObject effectInInstance = CObjectPool.instance.GetObject (effectObj[(int)eft] , pos, Quaternion.identity, time);
		effectInInstance.transform.localScale = scale;
		if (parentObj != null) 
		{ // 						부모가 있으면 붙여줌
			effectInInstance.transform.parent = parentObj.transform;
		}
	}
}

/*
 * Animates a dropped coin or gem. It pops up, drifts sideways and lands at height 0.3, then is
 * collected when the pointer is over it or on its own 5 to 6 seconds after it is enabled.
 * Collecting it credits CCommon and deactivates the object, and OnEnable resets the motion so the
 * object can be reused.
 */
using UnityEngine;

public class CCoinDrop : MonoBehaviour {
	public enum enumCoinType
	{
		small = 0,
		big,
		gem
	}
	
	public enumCoinType type = enumCoinType.small;
	
	float curForce;	
	float initForce = 0.2f;
	float deltaX;

	decimal gold;
	
	Vector3 position;
	GameObject uiObject;

	// Use this for initialization
	void Start () {
		uiObject = GameObject.Find("UI Root");
	}


	void OnEnable()
	{	
		initForce = 0.2f;
		// The launch speed comes out between 0.15 and 0.19 units per frame.
		curForce = initForce*0.75f+initForce*(Random.value/5.0f);
		position = transform.position;	
		deltaX = Random.Range(-2.0f,2.0f);

		Invoke("Get",5.0f+Random.value);	
		
		if( type== enumCoinType.gem)
			CSoundManager.instance.Create(enumSound.dropGem,transform.position,0.5f);		
	}
	
	void OnDisable()
	{
		CancelInvoke();		
	}
	
	public void SetGold(decimal value)
	{
		gold = value;
	}
	
	void Get()
	{
		if( type==enumCoinType.gem)
		{
			// A gem is credited as an int and saved at once; gold is not saved here.
			CCommon.curGem += (int)gold;
			CCommon.Save();
			CSoundManager.instance.Create(enumSound.getTicket,transform.position,0.5f);
		}
		else
		{
			CCommon.curGold += gold;
			CSoundManager.instance.Create(enumSound.getGold,transform.position,0.5f);
		}
		gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {

		if( CCommon.isPaused )
			return;

		position.x += deltaX*Time.smoothDeltaTime;
		position.y += curForce;
		
		curForce -= Time.deltaTime;
		if( position.y<0.3f )
		{
			if( type==enumCoinType.small )
			{				
				// Each landing halves the rebound: 0.1, 0.05, 0.025, 0.0125, then 0.00625 on the
				// fifth, which is below 0.01 and stops the drift.
				initForce/= 2.0f;
				if( initForce<0.01f )
					deltaX = 0;
				
				curForce = initForce;
			}
			else
			{
				curForce = 0;
				deltaX = 0;
			}
			position.y = 0.3f;
		}
		transform.position = position;
	
	
		
		Vector3 touch = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		touch.z = position.z;
		// Collects when the pointer is within about 0.55 units, the square root of 0.3; no click
		// is needed.
		if( Vector3.SqrMagnitude(position-touch)<0.3f )
		{
			Get();				
		}

	}
}

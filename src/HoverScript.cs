/*
 * Bobs the object up and down on a sine wave around its parent's world height plus its starting
 * local y, leaving x and z as they are. Other scripts stop the motion through DoHover or Collect,
 * and OnEnable turns it back on when a pooled object returns.
 */
using UnityEngine;

public class HoverScript : MonoBehaviour
{
	[SerializeField]
	private float floatingOffset;
	
	[SerializeField]
	private float floatingFrequency = 3;
	
	[SerializeField]
	private float floatingRange = 3;
	
	[SerializeField]
	private bool RandomOffset;
	private Transform myTransform;
	private Transform myParentTransform;
	private bool doHover;
	private bool collected;
	

	private float sinOffset;
	
	

	void OnEnable()
	{
		doHover = true;
		collected = false;
	}

	void Start()
	{
		if(RandomOffset)
			floatingOffset = Random.Range(0, 45*Mathf.Deg2Rad);
		myTransform = transform;
		
		//Find Parent to hover over 
		myParentTransform = myTransform.parent;
		//Base hover on the Center of the Parent
		
		sinOffset = myTransform.localPosition.y;
	}

	void Update()
	{
		// For example, with frequency 3 and range 3 the object swings up to 3 units above and
		// below parent y plus sinOffset, completing one cycle every 2π/3 ≈ 2.09 s.
		if(doHover && !collected)
			myTransform.position = new Vector3(myTransform.position.x, myParentTransform.position.y + sinOffset + Mathf.Sin((Time.time+floatingOffset) * floatingFrequency) * floatingRange, myTransform.position.z);
	}

	public void DoHover(bool doHover)
	{
		this.doHover = doHover;
	}

	public void Collect(bool collect)
	{
		collected = collect;
	}
	
}

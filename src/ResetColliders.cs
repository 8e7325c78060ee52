/*
 * Each time the object is enabled, re-enables every disabled Collider2D on it, and on its children
 * unless justParent is set, then optionally makes its Rigidbody2D kinematic again.
 */
using UnityEngine;

public class ResetColliders : MonoBehaviour {
	
	[SerializeField]
	bool justParent = false;
	[SerializeField]
	bool ForceKinematicOnReset = false;
	
	void OnEnable()
	{
		Reset();
	}

	void Reset()
	{
		Collider2D[] cols = transform.GetComponents<Collider2D>();
		for(int i = 0; i < cols.Length; i++)
		{
			if(cols[i].enabled == false)
				cols[i].enabled = true;
		}
		if(!justParent)
		{
			cols = transform.GetComponentsInChildren<Collider2D>();
			for(int i = 0; i < cols.Length; i++)
			{
				if(cols[i].enabled == false)
					cols[i].enabled = true;
			}
		}
		if(ForceKinematicOnReset)
		{
			Rigidbody2D rigid = GetComponent<Rigidbody2D>();
			if(rigid)
				rigid.isKinematic = true;
		}
	}
}

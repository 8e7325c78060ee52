/*
 * Passes player trigger hits on a rope piece up to the parent ObstacleRope, except while power-up
 * 4 is active, and forwards shockwave marks the same way.
 */
using UnityEngine;

public class ObstacleRopePiece : MonoBehaviour 
{

	ObstacleRope rope;

	StateSwitcher stateSwitcher;

	void Start()
	{
		stateSwitcher = GameObject.Find("Player").GetComponent<StateSwitcher>();
		rope = transform.parent.GetComponent<ObstacleRope>();
	}
	
	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.CompareTag("Player") && stateSwitcher.currentPowerupID != 4 /*Hammer Time*/)
		{
			rope.Collision(transform);
		}

	}

	public void SetShocked()
	{
		rope.SetShocked();
	}
}

/*
 * Makes an obstacle wobble sideways for a short time when Shake is called, and resets pooled
 * obstacles when they are enabled. Shake stores the local x and LateUpdate moves the object around
 * it with a damped oscillation. StopShake, invoked after wobbleTime, puts the object back and
 * restores the wobble values. SmashAway separately knocks the object to the right using physics.
 */
using UnityEngine;

public class ObstacleCollisionReaction : MonoBehaviour 
{
	
	public float wobbleIntensity = 4;
	public float wobbleAmplitude = 0.75f;
	public float wobbleSpeed;

	float wobbleOffset;
	bool shake;
	bool moveDir;
	float xOffset;
	float amp;
	float wobbleTime;
	
	void OnEnable()
	{
		// Pooled obstacles start still, kinematic and hittable, so a previous SmashAway does not
		// carry over.
		if(GetComponent<Rigidbody2D>() != null)
		{
			rigidbody2D.isKinematic = true;
			rigidbody2D.velocity = new Vector2(0,0);
			rigidbody2D.angularVelocity = 0;
		}
		if(collider2D != null)
			collider2D.enabled = true;

		shake = false;
		moveDir = true;
	}

	void LateUpdate()
	{
		if(shake)
		{
			DoShake();
			UpdateWobble();
		}


	}

	public void SmashAway(float impactposition, float force)
	{
		rigidbody2D.isKinematic = false;
		collider2D.enabled = false;
		// Divides the force by the frame time, so a force of 0.1 at a 0.02 s frame becomes 5. The
		// velocity is zeroed right after the force is queued.
		rigidbody2D.AddForceAtPosition(Vector2.right * force /Time.deltaTime, new Vector2(transform.position.x, impactposition));
		rigidbody2D.velocity = new Vector2(0,0);
	}


	public void Shake()
	{
		// A call made while already shaking is ignored, so the 0.35 s timer is not restarted.
		if(!shake)
		{
			wobbleSpeed = 5;
			wobbleTime = 0.35f;
			wobbleIntensity = 5;
			wobbleAmplitude = 0.065f;
			amp = 0.065f;
			wobbleOffset = amp/2;
			
			xOffset = transform.localPosition.x;
			
			shake = true;
			Invoke("StopShake", wobbleTime);
		
		}
	}

	public void DisableCollider()
	{
		collider2D.enabled = false;
	}

	void DoShake()
	{
		transform.localPosition = new Vector2(wobbleOffset + xOffset, transform.localPosition.y);
	}

	void UpdateWobble()
	{
		// Reverses direction when the offset reaches the shrinking amp. Over one wobbleTime, speed
		// falls by half its intensity and amp by half its amplitude; for example, speed drops by
		// 2.5 from 5 and amp by 0.0325 from 0.065 over 0.35 s.
		if(Mathf.Abs(wobbleOffset) >= amp)
		{
			moveDir = !moveDir;
		}
		if(moveDir)
		{
			wobbleOffset += wobbleSpeed * Time.deltaTime;
			wobbleSpeed -= 0.5f * (Time.deltaTime/wobbleTime) * wobbleIntensity;
			wobbleSpeed = Mathf.Max(0, wobbleSpeed);
			
			amp -= 0.5f * (Time.deltaTime/wobbleTime) * wobbleAmplitude;
			amp = Mathf.Max(0, amp);

		}
		else
		{

			wobbleOffset -= wobbleSpeed * Time.deltaTime;
			wobbleSpeed -= 0.5f * (Time.deltaTime/wobbleTime) * wobbleIntensity;
			wobbleSpeed = Mathf.Max(0, wobbleSpeed);
			
			amp -= 0.5f * (Time.deltaTime/wobbleTime) * wobbleAmplitude;
			amp = Mathf.Max(0, amp);


		}

	}

	void StopShake()
	{
		shake = false;
		transform.localPosition = new Vector3(xOffset, transform.localPosition.y, transform.localPosition.z);
		wobbleSpeed = wobbleIntensity;
		wobbleOffset = wobbleAmplitude/2;
		amp = wobbleAmplitude;
		moveDir = true;
	}
	
}

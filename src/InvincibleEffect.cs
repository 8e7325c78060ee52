/*
 * Pulses the sprite's alpha on a sine wave until StopEffect. It then fades out at one unit per
 * second, deactivates itself and makes the player vulnerable again.
 */
using UnityEngine;

public class InvincibleEffect : MonoBehaviour 
{
	[SerializeField]private float minimumScale;
	[SerializeField]private float maximumScale;
	[SerializeField]private float speed;

	private SpriteRenderer sRenderer;

	private float alpha;
	private float counter;
	private bool stop;

	void Awake () 
	{
		// This overwrites the serialized speed.
		speed = 10f;
		counter = 0;

		sRenderer = this.transform.GetComponent<SpriteRenderer>();
		sRenderer.color = new Color(1, 1, 1, 0);
	}

	void OnEnable()
	{
		stop = false;
		alpha = 0;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (!stop)
		{
			// 0.5·sin + 0.75 spans 0.25 to 1.25, so the clamp keeps alpha between 0.25 and 1. The
			// counter is not reset on enable.
			alpha = Mathf.Clamp(0.5f * Mathf.Sin (speed * counter) + 0.75f, 0, 1);
			sRenderer.color = new Color(1, 1, 1, alpha);
			counter += Time.deltaTime;
		}
		else
		{
			alpha -= Time.deltaTime;
			sRenderer.color = new Color(1, 1, 1, alpha);
			if(alpha <= 0)
			{
				gameObject.SetActive(false);
				GameController.Instance.Player.GetComponent<StateSwitcher>().SetVincible();
			}

		}
	}

	public void StopEffect()
	{
		stop = true;
	}
}

/*
 * Shows a white full-screen-style flash by fading the sprite's alpha over a set time, after an
 * optional delay, then hides it. ShowFlash arms the timing fields and Update runs the delay and
 * fade.
 */
using UnityEngine;

public class Flash : MonoBehaviour {
	
	private SpriteRenderer sRender;
	private float counter;
	private float time;
	private float delay;
	private bool fadeIn;
	private Color color;
	
	// Use this for initialization
	void Start () 
	{
		sRender = this.GetComponent<SpriteRenderer>();		
		color = Color.white;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// A time of -1 means idle. A delay of -1 means none, since the counter is never below -1.
		// Once a real delay passes, the counter restarts at 0 so the fade starts from zero.
		if (time != -1)
		{
			counter += Time.deltaTime;
			if (counter < delay)
				return;
			else
			{
				if (delay != -1 && counter >= delay)
				{
					delay = -1;
					counter = 0;
				}
			}

			if (counter >= time)
			{
				counter = time;
				time = -1;
				sRender.enabled = false;
				return;
			}

			// With time 2 and counter 0.5, a fade-in gives alpha 0.25 and a fade-out gives 0.75.
			// The renderer is switched off at the end either way.
			float percent = fadeIn ? counter/time : 1 - counter/time;
			color.a = Mathf.Lerp(0, 1, percent);
			sRender.color = color;
		}
	}
	
	// public interface
	public void ShowFlash(float time, bool fadeIn, float delay = -1)
	{
		// ShowFlash may run before Start has cached the renderer, so it calls Start itself.
		if (sRender == null)
			Start();
		sRender.enabled = true;
		sRender.color = new Color(1, 1, 1, 0);
		this.delay = delay;
		this.time = time;
		this.fadeIn = fadeIn;
		counter = 0;
	}

}

/*
 * Fades a sprite's alpha toward a target, either instantly or over a set time; a gradual fade is
 * capped at the alpha the sprite started with. It can also stretch the sprite to the parent
 * camera's aspect or replay a white color tween.
 */
using UnityEngine;

public class Vignette : MonoBehaviour {

    SpriteRenderer sRenderer;

    public bool lerp = false;

    float origAlpha;
    float time;
    float counter;
    float newAlpha;
    float oldAlpha;

    TweenColor WhiteFX;

    void Awake()
    {
        sRenderer = GetComponent<SpriteRenderer>();
        origAlpha = sRenderer.color.a;

        WhiteFX = GetComponent<TweenColor>();
    }

    public void AdjustAspect()
    {
        // Sets the x scale so the sprite's width over height equals the camera aspect: a 2-by-1
        // sprite on a 16:9 camera gives a ratio of 0.5 × 1.78 ≈ 0.89 times the y scale.
        float ratio = GetComponent<SpriteRenderer>().sprite.bounds.size.y / GetComponent<SpriteRenderer>().sprite.bounds.size.x * transform.parent.camera.aspect;
        transform.localScale = new Vector3(transform.localScale.y * ratio, transform.localScale.y, 1);
    }

	// Update is called once per frame
	void Update () {

        if(lerp)
        {
            if(counter > 0)
            {
                counter -= Time.deltaTime;
                if(counter <= 0)
                {
                    lerp = false;
                    counter = 0;
                }
            }
            // The blend factor is the elapsed fraction of the fade: with time 2 and 0.5 s left,
            // alpha is three quarters of the way from old to new, and on the frame the counter
            // runs out it lands exactly on the target.
            float a = Mathf.Lerp(oldAlpha, newAlpha, 1f - counter / time);
                        
            sRenderer.color = new Color(sRenderer.color.r, sRenderer.color.g, sRenderer.color.b, a);
        }
	}

    public void SetAlpha(float newAlpha, float time, bool instant)
    {
        if(instant)
        {
            sRenderer.color = new Color(sRenderer.color.r, sRenderer.color.g, sRenderer.color.b, newAlpha);
            counter = 0;
            lerp = false;
        }
        else
        {
            this.time = time;
            lerp = true;
            counter = time;
            // A gradual fade never goes above the alpha the sprite had at Awake, nor outside 0 to
            // 1; the instant path sets its value unclamped.
            this.newAlpha = Mathf.Clamp(newAlpha, 0, origAlpha);
            this.newAlpha = Mathf.Clamp(this.newAlpha, 0, 1);
            oldAlpha = sRenderer.color.a;   
        }
    }

    public void WhiteEffect()
    {
        WhiteFX.ResetToBeginning();
        WhiteFX.PlayForward();
    }
}

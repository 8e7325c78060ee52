using UnityEngine;

/* This class is attached to the animated flame object.
 * Since the flame needs constant collision updates from its animation we must use this class over regular functions.
 */

// 	Slight Height changes are animation but we want to keep the width the same.
//	Spr_Pyro01_08.png is the only sprite that's object width is longer than the actual flame, so we manually remove the collision box when it's used.
//  ====> Simplified into an animation that doesn't have any spawn /despawn functionality
public class FlameAnimationEvents : MonoBehaviour
{
	const string excludedSprite = "spr_Pyro01_08.png";
	AudioSource source;
	BoxCollider2D bCollider;
	SpriteRenderer sRenderer;

	Sprite oldSprite;

	bool playerdead = false;
	bool shutDown = false;

	void Awake()
	{
		//Cache the containing objects audio source
		source = transform.parent.GetComponent<AudioSource>();

		//Get the collider and sprite renderer
		bCollider = GetComponent<BoxCollider2D>();
		sRenderer = GetComponent<SpriteRenderer>();
	}

	void OnEnable()
	{
		sRenderer.enabled = true;
		playerdead = false;
		shutDown = false;
	}

	//Called through animation event
	void Play()
	{
		if(source)
			source.PlayOneShot(source.clip);	
	}
	
	// Ideally the sprites are fitted to the width of the flame so we can cause this less frequently
	// But for now we need to alter every sprite incase the next sprite in the animation will be wider/skinner
	
	void LateUpdate()
	{
		// Runs only when the frame's sprite changes, so the collider is refit once per animation
		// frame rather than every update; a dead player or a despawned flame freezes it.
		if (playerdead || (oldSprite == sRenderer.sprite) || shutDown)
			return;
		
		if (sRenderer.sprite)
		{
			// This one sprite is wider than its visible flame, so it gets a zero-size collider
			// instead of its bounds.
			if (sRenderer.sprite.name == excludedSprite)
			{
				// we don't want a collider 
				bCollider.size = Vector2.zero;
				bCollider.center = Vector2.zero;
			}
			else
			{
				Bounds spriteBounds = sRenderer.sprite.bounds;

				// update collider to match new sprite
				bCollider.size = spriteBounds.size;
				bCollider.center = spriteBounds.center;
			}
		}
		else
		{
			// no sprite? remove the collider
			bCollider.size = Vector2.zero;
			bCollider.center = Vector2.zero;
		}
						
		// Cached after refitting so the same sprite is not refit on the next frame.
		oldSprite = sRenderer.sprite;
	}

	/* 
	 * 	These functions are called via animation events
	 */ 

    //	Called when a flame is spawned
    void Activate()
	{
        // By enabling/ disabling the flame we do the animation when triggered.
        if (this.transform.parent.name.Contains("ObstacleVolcano"))
            Play();
    }

	//	Called when a flame is despawned
	void Deactivate()
	{
		// Deactivate leaves the object active but hidden and flagged shut down, so later player
		// contacts no longer call Hit.
		if(source)
			source.Stop();

		sRenderer.enabled = false;
        shutDown = true;
	}
			
	//	Here we find the player, tell him to stop running and wether left or right
	//	to show the correct death model.
	void Hit()
	{
		// Reports the fire collision to whatever control the player's StateSwitcher currently has;
		// playerdead then stops collider refitting.
		GameController.Instance.Player.GetComponent<StateSwitcher>().GetCurrentControl().Collision("Obstacle_Fire", PlayerCollisionResponder.BodyPart.Body, null);
		playerdead = true;
	}
	
	void OnTriggerEnter2D (Collider2D other) 
	{
		// A shut-down flame ignores the player, but a shockwave can still deactivate it again.
		if(other.CompareTag("Player") && !shutDown)
			Hit();
		
		if(other.CompareTag("Shockwave"))
			Deactivate();
	}

    /// <summary>
    /// Resets state here as well as in OnEnable, so a pooled flame comes back visible and live
    /// either way.
    /// </summary>
    void OnDisable()
    {
        sRenderer.enabled = true;
        playerdead = false;
        shutDown = false;
    }
}

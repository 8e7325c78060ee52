/*
 * Shows or hides a marker through an alpha tween. Showing plays it in reverse and hiding plays it
 * forward, while instant calls sample the end point directly.
 */
using UnityEngine;

public class NewUnlockedIndicator : MonoBehaviour {
	public TweenAlpha disappearTween;
	private bool isVisible = false;

	void Awake () {
		GetTween();
	}

	/// <summary>
	/// Falls back to a TweenAlpha on the same object when none is assigned.
	/// </summary>
	private void GetTween(){
		if (!disappearTween)
			disappearTween = GetComponent<TweenAlpha>();
	}

	public void Show(bool show,bool instant= false) {
		GetTween();
		if(show){
			if (instant) 
				disappearTween.Sample(0,true);
			else 
				disappearTween.PlayReverse();	
			isVisible=true;
		}else{
			if (instant)
				disappearTween.Sample(1,true);
			else
				disappearTween.PlayForward();
			isVisible=false;
		}
	}

	public bool IsVisible(){
		return isVisible;
	}
}

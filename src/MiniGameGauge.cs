using UnityEngine;

public class MiniGameGauge : MonoBehaviour {

	[SerializeField]private AnimationCurve AlphaAdjustment;

	private Renderer myRenderer;
	private float percentage;
	private float lastPercentage;

	void Start() {
		myRenderer = transform.FindChild("Radial_Renderer").GetComponent<Renderer>();
		SetPercentage(0f, true);
	}
	void Update() {
		if(Mathf.Abs(percentage - lastPercentage) > 0.01f){
			// Eases the shown value towards the target at a rate of 5 per second, stopping once
			// the two are within 0.01.
			lastPercentage = Mathf.Lerp(lastPercentage, percentage, Time.deltaTime * 5.0f);
			myRenderer.material.SetFloat("_Cutoff", AlphaCorrectedValue(lastPercentage));
		}
	}
	
	public void SetPercentage(float percentage, bool instant = false) {
		// Values are clamped to 0 to 100. The instant path also sets the shown value, so Update
		// does not ease it; otherwise Update eases on from the value shown now.
		this.percentage = Mathf.Clamp(percentage, 0.0f, 100.0f);
		if(instant){
			lastPercentage = this.percentage;
			myRenderer.material.SetFloat("_Cutoff", AlphaCorrectedValue(this.percentage));
		}
	}
	
	private float AlphaCorrectedValue(float value){
		return AlphaAdjustment.Evaluate(value / 100.0f);
	}
	
	public float GetPercentage() {
		return percentage;
	}
	
	
	

}

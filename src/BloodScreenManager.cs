/*
 * Keeps one shared overlay alpha that jumps on each hit and fades over time.
 */
using UnityEngine;

public class BloodScreenManager : MonoBehaviour {
	public static BloodScreenManager Instance;
	
	public UISprite BloodScreen;
	
	private float Intensity = 0.0f;
	
	void Awake() {
		Instance = this;
	}
	
	public void BloodScreenHit()
	{
		// Moves halfway toward 1: 0 becomes 0.5, then 0.75, then 0.875, so the alpha never exceeds
		// 1.
		Intensity += (0.5f - (Intensity * 0.5f));
	}
	
	public void ClearScreen()
	{
		Intensity = 0.0f;
		BloodScreen.alpha = Intensity;
	}
	
	void Update()
	{
		BloodScreen.alpha = Intensity;
		
		Intensity = Mathf.Max(0f, Intensity - Time.deltaTime * 0.2f);
	}
}

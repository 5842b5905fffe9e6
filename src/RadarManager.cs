/*
 * Singleton whose SetRadarState shows or hides the Radar object.
 */
using UnityEngine;

public class RadarManager : MonoBehaviour
{
	public static RadarManager Instance;

	public GameObject Radar;

	void Awake() {
		Instance = this;
	}

	public void SetRadarState(bool State) {
		Radar.SetActive(State);
	}
}

/*
 * Spins the object about its local Y axis at SpinSpeed degrees per second, on top of the rotation
 * it had at Awake.
 */
using UnityEngine;

public class SkySpin : MonoBehaviour {
    public float SpinSpeed = 0.3f;
    private float CurrentRotation;
    private Vector3 InitialRotation = Vector3.zero;

	void Awake ()
	{
        InitialRotation = transform.localEulerAngles;
	}
	
	// Update is called once per frame
	void Update ()
	{
        CurrentRotation += Time.deltaTime * SpinSpeed;
        transform.localEulerAngles = InitialRotation + new Vector3 (0f, CurrentRotation, 0f);
	}
}

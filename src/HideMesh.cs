using UnityEngine;

public class HideMesh : MonoBehaviour
{
	void Start ()
	{
		// hides light/mesh renderer, destroys the renderer and this component
		if (light != null) light.enabled = false;
		if (renderer != null) renderer.enabled = false;
		// DestroyImmediate is used so the renderer and this component are gone in this very Start
		// call.
		MonoBehaviour.DestroyImmediate (renderer);
		MonoBehaviour.DestroyImmediate (this);
	}
}

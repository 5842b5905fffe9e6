/*
 * At Awake, records the local position, rotation and active flag of every descendant transform,
 * inactive ones included, skipping the root itself. ResetObjects writes them back by index in the
 * parallel lists, passing over any transform destroyed since.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResetManager : MonoBehaviour
{
	List<Transform> Objects = new List<Transform>();
	List<Vector3> Positions = new List<Vector3>();
	List<Quaternion> Rotations = new List<Quaternion>();
	List<bool> ActiveStates = new List<bool>();

	void Awake() {
		foreach (Transform t in GetComponentsInChildren<Transform>(true)) {
			if (t == transform) {
				continue;
			}
			Objects.Add(t);
			Positions.Add(t.localPosition);
			Rotations.Add(t.localRotation);
			ActiveStates.Add(t.gameObject.activeSelf);
		}
	}

	public void ResetObjects() {
		for (int i = 0; i < Objects.Count; i++) {
			Transform t = Objects[i];
			if (t == null) continue;
			t.localPosition = Positions[i];
			t.localRotation = Rotations[i];
			t.gameObject.SetActive(ActiveStates[i]);
		}
	}
}

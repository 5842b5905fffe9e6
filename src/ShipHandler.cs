/*
 * While in game, slides the ship along x toward its ShipID destination, at most Speed units per
 * second.
 */
using UnityEngine;

public class ShipHandler : MonoBehaviour
{
	public int ShipID;
	public float Speed = 10f;

	void Update() {
		if (!GamemodeManager.Instance.isInGame) { return; }

		Vector3 Position = transform.position;
		Position.x = Mathf.MoveTowards(Position.x, ShipDestinationManager.Instance.GetXCoord(ShipID), Speed * Time.deltaTime);
		transform.position = Position;
	}
}

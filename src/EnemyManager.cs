/*
 * Registers the enemies spawned for a level, giving each a running ID and its ship, if any. Other
 * code then counts the living ones, alerts those near a point or all at once, and at level end
 * clears every enemy and its ragdoll along with the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyManager : MonoBehaviour
{
	public static EnemyManager Instance;

	List<EnemyHandler> Enemies = new List<EnemyHandler>();
	int NextEnemyID;

	public int TotalAliveEnemies {
		// Dead enemies stay in the list until ClearEnemies, so this filters them out on every
		// read.
		get { return Enemies.FindAll(e => e.CurrentState != EnemyHandler.AIState.Dead).Count; }
	}

	void Awake() {
		Instance = this;
	}

	public void SpawnEnemies(GameObject Enemy, ShipHandler Ship = null) {
		EnemyHandler Handler = Enemy.GetComponent<EnemyHandler>();
		Handler.SelfEnemyID = NextEnemyID++;
		Handler.ParentShip = Ship;
		Enemies.Add(Handler);
	}

	public EnemyHandler GetEnemyHandler(GameObject Part) {
		// Walks up from a hit collider such as Body or Head to the EnemyHandler on the enemy root.
		return Part.GetComponentInParent<EnemyHandler>();
	}

	public void AlertNearbyEnemies(Vector3 Point, float Radius, bool AlertAll) {
		foreach (EnemyHandler e in Enemies) {
			if (e.CurrentState != EnemyHandler.AIState.Dead && (AlertAll || Vector3.Distance(e.transform.position, Point) <= Radius)) {
				e.CurrentState = EnemyHandler.AIState.Alerted;
			}
		}
	}

	public void ClearEnemies() {
		foreach (EnemyHandler e in Enemies) {
			if (e.Ragdoll != null) Destroy(e.Ragdoll);
			if (e == null) {
				continue;
			}
			e.ReleaseWarningBar();
			// Off at once: Destroy waits for the frame's end, and its Update must not take the bar again.
			e.gameObject.SetActive(false);
			Destroy(e.gameObject);
		}
		Enemies.Clear();
	}
}

/*
 * Runs one enemy. While a game is in progress, a non-zombie within WarningDistance of the player
 * raises the shared warning bar once. An alerted enemy turns toward the player and either walks in
 * until it is within AttackRange or, on a ship, stays put, then schedules delayed damage every
 * AttackInterval. TakeEnemyDamage takes hits from other code: any hit alerts the enemy, and death
 * releases the bar, leaves a ragdoll copy, destroys the enemy and reports the kill to
 * PlayerManager. HoldsWarningBar pairs each StartWarningBar with at most one StopWarningBar.
 */
using UnityEngine;

public class EnemyHandler : MonoBehaviour
{
	public enum AIState { Idle, Alerted, Dead }

	public int SelfEnemyID;
	public AIState CurrentState;
	public ShipHandler ParentShip;
	public bool IsZombie;
	public float Health = 100f;
	public float MoveSpeed = 3f;
	public float AttackRange = 10f;
	public float AttackInterval = 2f;
	// Player health runs from 0 to 1.
	public float AttackDamage = 0.1f;
	public float AttackDelay = 0.5f;
	public AudioClip AttackSFX;
	public float WarningDistance = 20f;
	public GameObject RagdollPrefab;

	public GameObject Ragdoll { get; private set; }

	bool HoldsWarningBar;
	float AttackTimer;

	void Start() {
		if (IsZombie) {
			CurrentState = AIState.Alerted;
		}
	}

	public void ReleaseWarningBar() {
		if (HoldsWarningBar) {
			HoldsWarningBar = false;
			WarningBarManager.Instance.StopWarningBar();
		}
	}

	public void TakeEnemyDamage(float Amount) {
		if (CurrentState == AIState.Dead) {
			return;
		}
		Health -= Amount;
		CurrentState = AIState.Alerted;
		// A hit that brings health to exactly 0 kills. With 100 health, two hits of 50 do it.
		if (Health > 0) {
			return;
		}
		CurrentState = AIState.Dead;
		ReleaseWarningBar();
		if (RagdollPrefab != null) {
			Ragdoll = Instantiate(RagdollPrefab, transform.position, transform.rotation) as GameObject;
		}
		// The ragdoll is a separate object and outlives this destroy. EnemyManager.ClearEnemies
		// removes it through the Ragdoll property.
		Destroy(gameObject);
		PlayerManager.Instance.AIKilled();
	}

	void Update() {
		if (!GamemodeManager.Instance.isInGame || CurrentState == AIState.Dead) { return; }

		Vector3 Player = PlayerManager.Instance.PlayerPosition;
		float Distance = Vector3.Distance(transform.position, Player);
		if (!IsZombie && !HoldsWarningBar && Distance <= WarningDistance) {
			WarningBarManager.Instance.StartWarningBar();
			HoldsWarningBar = true;
		}
		if (CurrentState != AIState.Alerted) {
			return;
		}

		// The target is kept at the enemy's own height, so LookAt turns only around the vertical
		// axis and MoveTowards never climbs or sinks.
		Vector3 Target = new Vector3(Player.x, transform.position.y, Player.z);
		transform.LookAt(Target);
		// Aboard a ship a soldier shoots from the deck wherever it stands.
		if (ParentShip == null && Distance > AttackRange) {
			transform.position = Vector3.MoveTowards(transform.position, Target, MoveSpeed * Time.deltaTime);
			return;
		}
		AttackTimer += Time.deltaTime;
		if (AttackTimer >= AttackInterval) {
			// Subtracting the interval keeps the leftover time: an interval of 2 with the timer at
			// 2.03 leaves 0.03 toward the next attack.
			AttackTimer -= AttackInterval;
			// Started on this enemy, so clearing it cancels an attack still on its way.
			StartCoroutine(PlayerManager.Instance.PlaySFXDelay(AttackSFX, AttackDelay));
			StartCoroutine(PlayerManager.Instance.TakeDamageDelay(AttackDamage, AttackDelay));
		}
	}
}

/*
 * A downward ray against GroundLayers finds the floor, and while grounded the eye sits Height
 * above it. When the floor drops away or DoJump launches, Update applies Gravity to VerticalSpeed
 * and lands once the next step would reach Height above the floor. On landing it charges fall
 * damage for the drop from HighestY past SafeFallHeight. Stance setters change Height and snap the
 * eye at once when grounded; SetSpawn and SetNextPos teleport, and Rest clears the fall state
 * after each teleport, jump, fall start and landing.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerMovementController : MonoBehaviour
{
	public static PlayerMovementController Instance;

	public LayerMask GroundLayers;
	public Camera MainCamera;
	public float StandHeight = 1.5f, CrouchHeight = 1f, ProneHeight = 0.4f, JumpSpeed = 5f, Gravity = 20f, SafeFallHeight = 4f, FallDamagePerUnit = 0.05f, FallOutHeight = -50f;

	// transform.position is the eye: the ground below plus Height.
	float Height;
	float VerticalSpeed;
	/// <summary>
	/// Highest eye y since the last Rest; landing measures the drop from it.
	/// </summary>
	float HighestY;
	bool IsGrounded = true;
	int NextPosIndex = -1;

	void Awake() {
		Instance = this;
		Height = StandHeight;
	}

	bool FindGround(out RaycastHit Hit) {
		return Physics.Raycast(transform.position, -Vector3.up, out Hit, 10000f, GroundLayers);
	}

	void Rest() {
		VerticalSpeed = 0;
		HighestY = transform.position.y;
	}

	public void SetSpawn(Vector3 Position, Quaternion Rotation) {
		transform.position = Position;
		transform.rotation = Rotation;
		MainCamera.transform.localPosition = Vector3.zero;
		MainCamera.transform.rotation = Rotation;
		Height = StandHeight;
		IsGrounded = true;
		NextPosIndex = -1;
		Rest();
	}

	void SetHeight(float NewHeight) {
		Height = NewHeight;
		RaycastHit Hit;
		if (IsGrounded && FindGround(out Hit)) {
			transform.position = new Vector3(transform.position.x, Hit.point.y + Height, transform.position.z);
		}
	}

	public void SetStand() {
		SetHeight(StandHeight);
	}

	public void SetCrouch() {
		SetHeight(CrouchHeight);
	}

	public void SetProne() {
		SetHeight(ProneHeight);
	}

	public void DoJump() {
		if (!IsGrounded) {
			return;
		}
		Rest();
		IsGrounded = false;
		VerticalSpeed = JumpSpeed;
	}

	public void SetNextPos() {
		List<LevelDataHandler> Spawns = LevelDataManager.Instance.GetCurrentLevelTransforms().FindAll(l => l.IsPlayerSpawn);
		if (Spawns.Count == 0) {
			return;
		}
		NextPosIndex = (NextPosIndex + 1) % Spawns.Count;
		Transform Marker = Spawns[NextPosIndex].transform;
		transform.position = Marker.position + Marker.up * 1.5f;
		transform.rotation = Marker.rotation;
		Rest();
	}

	void Update() {
		if (!GamemodeManager.Instance.isInGame) { return; }

		RaycastHit Hit;
		bool HasGround = FindGround(out Hit);
		// Leaving the ground needs the floor more than 0.1 below Height, so small dips keep the
		// player grounded.
		if (IsGrounded && (!HasGround || transform.position.y - Hit.point.y > Height + 0.1f)) {
			IsGrounded = false;
			Rest();
		}

		if (!IsGrounded) {
			VerticalSpeed -= Gravity * Time.deltaTime;
			Vector3 Position = transform.position;
			float NextY = Position.y + VerticalSpeed * Time.deltaTime;
			// Example: Height 1.5 over a floor at y 0, eye at 1.6, speed -6 after gravity and dt
			// 1/60 give NextY 1.5, which lands.
			if (HasGround && VerticalSpeed < 0 && NextY <= Hit.point.y + Height) {
				Position.y = Hit.point.y + Height;
				transform.position = Position;
				IsGrounded = true;
				// Read before Rest overwrites HighestY; a peak of 10 landing at 1.5 drops 8.5, and
				// with the defaults deals (8.5 - 4) * 0.05 = 0.225.
				float Drop = HighestY - Position.y;
				Rest();
				if (Drop > SafeFallHeight) {
					PlayerManager.Instance.PlayerTakeDamage((Drop - SafeFallHeight) * FallDamagePerUnit, true);
				}
			}
			else {
				Position.y = NextY;
				transform.position = Position;
				HighestY = Mathf.Max(HighestY, NextY);
			}
		}

		if (transform.position.y < FallOutHeight) {
			PlayerManager.Instance.ResetPlayerPosition();
			IsGrounded = true;
			Rest();
		}
		PlayerManager.Instance.PlayerPosition = transform.position;
	}
}

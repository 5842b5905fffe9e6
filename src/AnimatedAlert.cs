/*
 * Bobs the object up and down around its starting position and keeps it turned toward the player
 * on the horizontal plane, moving its rigidbody each physics step.
 */
using UnityEngine;

public class AnimatedAlert : MonoBehaviour
{
	public float MaxMovement = 3f;
	public float MovementSpeed = 2f;
	
	private Vector3 InitialPos;
	private Vector3 CurPosAdjustment = Vector3.zero;
	private float CurrentProgress = 0f;
	/// <summary>
	/// Starts false, so the first swing goes downward.
	/// </summary>
	private bool IsMovingUp;
	
	void Awake()
	{
		InitialPos = transform.position;
	}
	
	void FixedUpdate()
	{
		if(IsMovingUp)
		{
			CurPosAdjustment.y += Time.deltaTime * MovementSpeed;
			if(CurPosAdjustment.y >= MaxMovement)
			{
				CurPosAdjustment.y = MaxMovement;
				IsMovingUp = false;
			}
		}
		else
		{
			CurPosAdjustment.y -= Time.deltaTime * MovementSpeed;
			if(CurPosAdjustment.y <= -MaxMovement)
			{
				CurPosAdjustment.y = -MaxMovement;
				IsMovingUp = true;
			}
		}
		
		// Lerping by deltaTime covers only a small part of the gap each step, so the body trails
		// the target offset smoothly.
		this.rigidbody.MovePosition(Vector3.Lerp(transform.position, InitialPos + CurPosAdjustment, Time.deltaTime)); 
		
		transform.LookAt(new Vector3(PlayerManager.Instance.PlayerPosition.x, transform.position.y, PlayerManager.Instance.PlayerPosition.z));
	}
	
	
}

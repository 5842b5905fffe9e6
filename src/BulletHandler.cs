/*
 * Detects bullet hits by casting a line each frame from the previous position to the current one.
 * A hit spawns a hole, alerts enemies within 70 units, and scores and damages enemies. It then
 * leaves bullet-follow mode and deactivates the bullet. Lifetime is counted with
 * realtimeSinceStartup, so the bullet expires after five real seconds even when game time is
 * scaled.
 */
using UnityEngine;

public class BulletHandler : MonoBehaviour {
	public float Damage = 0.0f;
	
	private float BulletLiveTime = 0.0f;
	private float RealtimeDeltaTime;
	private float RealtimeLastFrame = 0.0f;
	private bool HadInitialImpact = false;
	private Vector3 PreviousPosition = Vector3.zero;
	
	void OnEnable()
	{
		RealtimeLastFrame = Time.realtimeSinceStartup;
		PreviousPosition = transform.position;
	}
	
	public void DestroyBullet()
	{
		HadInitialImpact = false;
		
		
		// Deactivating keeps the object; OnEnable resets the timer and start position when it is
		// enabled again.
		gameObject.SetActive(false);	
		
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;	
		
		RealtimeDeltaTime = 0f;
		RealtimeLastFrame = 0f;
		BulletLiveTime = 0f;
		PreviousPosition = Vector3.zero;
	}

	void Update() {
		if(isActiveAndEnabled && HadInitialImpact) { return; }
		
		// Clamped to maximumDeltaTime, so a long stall adds at most that cap to the lifetime.
		RealtimeDeltaTime = Mathf.Clamp(Time.realtimeSinceStartup - RealtimeLastFrame, 0f, Time.maximumDeltaTime);
		RealtimeLastFrame = Time.realtimeSinceStartup;
		
		if(PreviousPosition != Vector3.zero)
		{
			RaycastHit hit = new RaycastHit();	
			  if(Physics.Linecast(PreviousPosition, transform.position, out hit, GunManager.Instance.BulletHitLayers)) {
				HadInitialImpact = true;
				  bool isEnemy = hit.collider.gameObject.layer == LayerMask.NameToLayer("Enemy");
				  GunManager.Instance.CreateBulletHole(hit.point, hit.normal, hit.collider.transform, isEnemy);
				  
				  EnemyManager.Instance.AlertNearbyEnemies(hit.point, 70f, false);
				  
				  if(isEnemy)
				  {
					  	
						if(hit.collider.CompareTag("hit_head"))
						{
							PlayerManager.Instance.AddScore(100);
							GamemodeManager.Instance.CurrentMoney += 100;
							// With Damage 40, a head hit calls TakeEnemyDamage with 140 here and
							// with 40 again below.
							EnemyManager.Instance.GetEnemyHandler(hit.collider.gameObject).TakeEnemyDamage(this.Damage + 100f);
						}
						else
						{
							PlayerManager.Instance.AddScore(50);
						}
						EnemyManager.Instance.GetEnemyHandler(hit.collider.gameObject).TakeEnemyDamage(this.Damage);
					  GunManager.Instance.CreateBloodSpray(hit.point, hit.collider.transform);
						
				  }
				  
				  
				PlayerManager.Instance.ExitFollowBulletMode();
				DestroyBullet();
			  }
		}
		
		PreviousPosition = transform.position;
		
		BulletLiveTime += RealtimeDeltaTime;
		
		if(BulletLiveTime >= 5f)
		{
			PlayerManager.Instance.ExitFollowBulletMode();
			DestroyBullet();
		}
	}
}

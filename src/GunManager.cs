/*
 * Fires pooled bullets from the camera and places pooled bullet holes and blood sprays where shots
 * land. RecreatePools, also run by UpdateGun, destroys any earlier pool and makes PoolSize
 * inactive copies of each prefab. FireWeapon uses only an inactive bullet, so at most PoolSize
 * bullets fly at once and further shots do nothing until one is switched off. Holes and sprays are
 * handed out round robin and move the oldest one. The hole and spray methods need RecreatePools to
 * have run first.
 */
using UnityEngine;
using System.Collections.Generic;

public class GunManager : MonoBehaviour
{
	public static GunManager Instance;

	public LayerMask BulletHitLayers;
	public GameObject GunModel;
	public GameObject BulletPrefab;
	public GameObject BulletHolePrefab;
	public GameObject BloodSprayPrefab;
	public int PoolSize = 10;
	public float BulletSpeed = 2000f;
	public float BulletDamage = 50f;
	public AudioClip FireSFX;
	public Camera MainCamera;

	List<BulletHandler> Bullets = new List<BulletHandler>();
	List<GameObject> BulletHoles = new List<GameObject>();
	List<GameObject> BloodSprays = new List<GameObject>();
	int NextHole;
	int NextSpray;

	void Awake() {
		Instance = this;
	}

	public void UpdateGun() {
		// Claiming Instance here makes the rifle updated last the one that other code fires
		// through GunManager.Instance.
		Instance = this;
		RecreatePools();
	}

	GameObject CreatePooled(GameObject Prefab) {
		GameObject Pooled = Object.Instantiate(Prefab, Vector3.zero, Quaternion.identity) as GameObject;
		Pooled.SetActive(false);
		return Pooled;
	}

	public void RecreatePools() {
		foreach (BulletHandler b in Bullets) {
			if (b != null) Destroy(b.gameObject);
		}
		foreach (GameObject g in BulletHoles) {
			if (g != null) Destroy(g);
		}
		foreach (GameObject g in BloodSprays) {
			if (g != null) Destroy(g);
		}
		Bullets.Clear();
		BulletHoles.Clear();
		BloodSprays.Clear();
		NextHole = 0;
		NextSpray = 0;
		for (int i = 0; i < PoolSize; i++) {
			Bullets.Add(CreatePooled(BulletPrefab).GetComponent<BulletHandler>());
			BulletHoles.Add(CreatePooled(BulletHolePrefab));
			BloodSprays.Add(CreatePooled(BloodSprayPrefab));
		}
	}

	public void FireWeapon() {
		BulletHandler Bullet = Bullets.Find(b => !b.gameObject.activeSelf);
		if (Bullet == null) {
			return;
		}
		Transform Cam = MainCamera.transform;
		// Placed before activation: BulletHandler.OnEnable records its start point.
		Bullet.transform.position = Cam.position;
		Bullet.transform.rotation = Cam.rotation;
		Bullet.Damage = BulletDamage;
		Bullet.gameObject.SetActive(true);
		Bullet.rigidbody.velocity = Cam.forward * BulletSpeed;
		PlayerManager.Instance.PlaySFX(FireSFX);

		RaycastHit Hit;
		// This ray is separate from the bullet's flight. At the moment of firing it checks whether
		// the first collider on the hit layers along the aim line is tagged hit_head, and only
		// when bullet time on headshot is enabled.
		if (GameCameraManager.Instance.BulletTimeOnHeadshot && Physics.Raycast(Cam.position, Cam.forward, out Hit, 10000f, BulletHitLayers) && Hit.collider.CompareTag("hit_head")) {
			PlayerManager.Instance.EnterFollowBulletMode(Bullet);
			PlayerManager.Instance.PlaySFX(PlayerManager.Instance.BulletWhistleSFX, true);
		}
	}

	public void CreateBulletHole(Vector3 Point, Vector3 Normal, Transform Parent, bool IsEnemy) {
		// No hole is left on enemies; a hit enemy shows blood through CreateBloodSpray instead.
		if (IsEnemy) {
			return;
		}
		GameObject Hole = BulletHoles[NextHole];
		// With a PoolSize of 10, the index runs 0 to 9 and then wraps to 0, so the eleventh hole
		// moves the first.
		NextHole = (NextHole + 1) % BulletHoles.Count;
		Hole.transform.parent = Parent;
		// The 0.01 push along the surface normal lifts the hole just off the surface it lies on.
		Hole.transform.position = Point + Normal * 0.01f;
		Hole.transform.rotation = Quaternion.LookRotation(Normal);
		Hole.SetActive(true);
	}

	public void CreateBloodSpray(Vector3 Point, Transform Parent) {
		GameObject Spray = BloodSprays[NextSpray];
		NextSpray = (NextSpray + 1) % BloodSprays.Count;
		Spray.transform.parent = Parent;
		Spray.transform.position = Point;
		Spray.SetActive(true);
	}

	public void HideGunModel(bool Hide) {
		GunModel.SetActive(!Hide);
	}
}

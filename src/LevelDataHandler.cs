using UnityEngine;

public class LevelDataHandler : MonoBehaviour
{
	public static LevelDataHandler Instance;

	public bool IsPlayerSpawn;
	public bool IsShipSpawn;
	public int ParentShipID = -1;

	void Awake() {
		Instance = this;
	}
}

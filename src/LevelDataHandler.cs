/*
 * Marks one point in a level as a player spawn, a ship spawn, or a soldier aboard ship
 * ParentShipID, where -1 means no ship.
 */
using UnityEngine;

public class LevelDataHandler : MonoBehaviour
{
	public bool IsPlayerSpawn;
	public bool IsShipSpawn;
	public int ParentShipID = -1;
}

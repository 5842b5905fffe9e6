/*
 * On Awake, gives the assigned renderer a material picked at random from the list, or logs and
 * leaves it unchanged when the list is empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class SetRandomMatAwake : MonoBehaviour 
{
    public Renderer SelfZombieRenderer;
    public List<Material> ZombieMaterials = new List<Material> ();

	void Awake ()
    {
        if (ZombieMaterials.Count <= 0)
        {
            Debug.Log("No zombie materials have been set!");
            return;
        }

        // The integer Random.Range excludes its maximum, so the index stays within 0 to Count-1.
        SelfZombieRenderer.material = ZombieMaterials[Random.Range (0, ZombieMaterials.Count)];

	}
}

/*
 * Hides every renderer tagged parts on start, then shows a fixed set of named pieces and gives the
 * head a material from Resources.
 */
using UnityEngine;

public class marine_parts : MonoBehaviour {
	public GameObject[] marine_obj;
	public Object[] allmats;
	// Use this for initialization
	void Start () {
		marine_obj = GameObject.FindGameObjectsWithTag("parts");
		for (int i=0; i<=marine_obj.Length-1; i++) {
				    marine_obj[i].GetComponent<Renderer>().enabled = false;	
			}
		// Runs after the hiding loop so only these pieces stay visible; Find returns null if a
		// name is absent.
		GameObject.Find("head_01").GetComponent<Renderer>().enabled = true; 
		GameObject.Find("body_01").GetComponent<Renderer>().enabled = true; 
		GameObject.Find("pants_02").GetComponent<Renderer>().enabled = true; 
		GameObject.Find("hand_01").GetComponent<Renderer>().enabled = true; 
		GameObject.Find("shoes_01").GetComponent<Renderer>().enabled = true; 
		GameObject.Find("ammo_01").GetComponent<Renderer>().enabled = true; 
		GameObject.Find("M16").GetComponent<Renderer>().enabled = true; 
		GameObject.Find("head_01").GetComponent<Renderer>().material = (Material)Resources.Load("head1_4");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

/*
 * Moves the object across the XZ plane with the arrow keys at Speed units per second, scaled by
 * frame time.
 */
using UnityEngine;

public class SimpleController : MonoBehaviour
{
	public float Speed = 3.0f;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Keys add independently: opposite keys cancel out, and a diagonal moves about 1.41 times
		// Speed.
		if(Input.GetKey(KeyCode.UpArrow))
		{
			transform.position += new Vector3(0, 0,1) * Speed * Time.deltaTime;
		}
		
		if(Input.GetKey(KeyCode.DownArrow))
		{
			transform.position += new Vector3(0, 0,-1) * Speed * Time.deltaTime;
		}
		
		if(Input.GetKey(KeyCode.LeftArrow))
		{
			transform.position += new Vector3(-1, 0,0) * Speed * Time.deltaTime;
		}
		
		if(Input.GetKey(KeyCode.RightArrow))
		{
			transform.position += new Vector3(1, 0,0) * Speed * Time.deltaTime;
		}
	}
}

/*
 * Spins the object about its own forward axis at 1000 degrees per second.
 */
using UnityEngine;

public class FanSpinner : MonoBehaviour
{		
	private static float spinSpeed = 1000;
	
	void Start (){
	
	}
	
	void Update ()
	{
		float rotateSpeed = spinSpeed * Time.deltaTime;
		transform.RotateAround (transform.position, transform.forward, rotateSpeed);
	}
}

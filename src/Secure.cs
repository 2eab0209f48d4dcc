/*
 * Unity component whose Start method is empty, so it does nothing.
 */
using UnityEngine;

public class Secure : MonoBehaviour {

	void Start () {
	        		
	}
}

using UnityEngine;
using System.Collections;

/// <summary>
/// Moves this object toward gopos in steps; Update applies the last computed position each frame.
/// </summary>
public class Piege : MonoBehaviour {

	public Vector3 pos ;
	public Vector3 startpos ;
	public Vector3 gopos ;
	public float speed ;
	public float speedup ;

	void Start () {
		startpos = transform.position;
		StartCoroutine(action());
	}
	IEnumerator action()
	{
		while(true)
		{
			// Once a second a step from where it stands; its size depends on the frame time of that
			// moment.
			pos = Vector3.Lerp(transform.position,gopos, Time.deltaTime*60);
			yield return new WaitForSeconds( 1);
		}
	}
	void Update () {
		transform.position = pos;
	}

}

/*
 * Tints the scene light, fog and ambient colour from entry inlevel-1 of the colour arrays, so
 * level 1 uses index 0. When random is set, it uses a random index instead.
 */
using UnityEngine;

public class ambiance : MonoBehaviour {
	public Color[] collight;
	public Color[] colambiance;
	public Color[] colfog;
	public Material[] mat;
	public Material[] sky;
	public Light light;
	public bool random;
	// Use this for initialization
	void Start () {
		int lvl = GameManager.me.inlevel-1;
		if(random){
		lvl = Random.Range(0,collight.Length);
		}

		light.color = collight[lvl];
		RenderSettings.fogColor=colfog[lvl];
		RenderSettings.ambientLight=colambiance[lvl];
	}
	
	// Update is called once per frame
	void Update () {
	}
}

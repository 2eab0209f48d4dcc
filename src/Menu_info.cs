/*
 * Sets up one level button from its own name, which must parse as an integer level number. A
 * nonzero lvl entry for that number shows obj and the score. Level 1 is always open. Any other
 * level n opens only if lvl[n-1] is nonzero, so button 5 needs lvl[4]; otherwise its collider is
 * off and cadena shows.
 */
using UnityEngine;

public class Menu_info : MonoBehaviour {
	public GameObject obj;
	public EasyFontTextMesh txt_score;
	public EasyFontTextMesh txt_level;
	public GameObject cadena;
	// Use this for initialization
	void Start () {

		txt_score = transform.Find("txt_score").GetComponent<EasyFontTextMesh>();
		if(GameManager.me.lvl[int.Parse(gameObject.name)]!=0){
			obj.SetActive(true);
			txt_score.Text=GameManager.me.lvl[int.Parse(gameObject.name)].ToString();
			}else{
				obj.SetActive(false);
				txt_score.Text=string.Empty;
			}
		transform.Find("txt_level").GetComponent<EasyFontTextMesh>().Text="Level "+name;
		if(int.Parse(gameObject.name)!=1){
			if(GameManager.me.lvl[int.Parse(gameObject.name)-1]!=0){
			collider.enabled=true;
			cadena.SetActive(false);
			}else{
				collider.enabled=false;
				cadena.SetActive(true);
			}
		}else{
			collider.enabled=true;
			cadena.SetActive(false);
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}

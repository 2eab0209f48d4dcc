/*
 * Picks the next match before a game scene loads, reading and writing the tournament state on
 * GameManager.me. Outside a cup it presents teamA against teamB and loads Football. In a cup,
 * make_match walks list_match from inlevel, simulating each match the player's team is not in and
 * recording winners. The walk stops at the player's own match, or loads Final once the list is
 * used up. Each simulated result is shown, and the animation coroutine calls make_match again a
 * tenth of a second later, so the walk spreads over frames instead of one loop.
 */
using System.Collections;
using UnityEngine;
using Holoville.HOTween;

public class Loading : MonoBehaviour {

	public EasyFontTextMesh teamA;
	public EasyFontTextMesh teamB;
	public GameObject imageA;
	public GameObject imageB;
	public EasyFontTextMesh Versus;
	// Use this for initialization
	void Start () {
		Versus =  GameObject.Find("Versus").GetComponent<EasyFontTextMesh>();
		if (GameManager.me.coupe == 0) {
			refresh ();
			StartCoroutine("after");
		} else if (GameManager.me.finaliste != -1) {
						GameManager.me.onfinal = 5;
						Application.LoadLevel ("Final");
				} else if (GameManager.me.list_match.Count == GameManager.me.inlevel){
			refresh ();
			StartCoroutine("after");
				} else {
						make_match ();
				}

	}
	void refresh()
	{
		imageA = GameObject.Find("image1");
		imageB = GameObject.Find("image2");
		teamA =  GameObject.Find("name1").GetComponent<EasyFontTextMesh>();
		teamB =  GameObject.Find("name2").GetComponent<EasyFontTextMesh>();
		hot(imageA);
		hot(imageB);
		hot(teamA.gameObject);
		hot(teamB.gameObject);
		Versus.Text = "Versus";
		imageA.renderer.material.mainTexture = GameManager.me.car[GameManager.me.teamA].texture;
		imageB.renderer.material.mainTexture = GameManager.me.car[GameManager.me.teamB].texture;
		teamA.Text = GameManager.me.car[GameManager.me.teamA].name;
		teamB.Text = GameManager.me.car[GameManager.me.teamB].name;
	}
	void make_match()
	{
		if (GameManager.me.list_match.Count == GameManager.me.inlevel) {
						GameManager.me.onfinal++;
						Application.LoadLevel ("Final");
				} else if (GameManager.me.playerselect == GameManager.me.list_match[GameManager.me.inlevel].teamA) {
						GameManager.me.teamA = GameManager.me.playerselect;
						GameManager.me.teamB = GameManager.me.list_match[GameManager.me.inlevel].teamB; 
						GameManager.me.inlevel+=1;
						refresh ();
						StartCoroutine("after");
				} else if (GameManager.me.playerselect == GameManager.me.list_match[GameManager.me.inlevel].teamB) {
							GameManager.me.teamA = GameManager.me.playerselect;
							GameManager.me.teamB = GameManager.me.list_match[GameManager.me.inlevel].teamA; 
							GameManager.me.inlevel+=1;
							refresh ();
							StartCoroutine("after");
				} else {
			GameManager.me.teamA = GameManager.me.list_match[GameManager.me.inlevel].teamA;
			GameManager.me.teamB = GameManager.me.list_match[GameManager.me.inlevel].teamB;
			// Random.Range with ints excludes the top, so each side scores 0 to 4. A tie gets one
			// extra goal, given to A only on a roll of 51 to 99. Example: 2-2 with a roll of 30
			// becomes 2-3, so B wins.
			int resulA = Random.Range(0,5);
			int resulB = Random.Range(0,5);
			if(resulA==resulB)
			{
				if(Random.Range(0,100)>50)
				{
					resulA += 1;
				}
				else
				{
					resulB += 1;
				}
			}
			if(resulA>resulB)
			{
				GameManager.me.car[GameManager.me.list_match[GameManager.me.inlevel].teamA].point += 3;
				// onfinal picks the round the winner advances to: 1 adds it to huit, 2 to quatre,
				// 3 to demi, and 4 makes it the finalist. Any other value only awards the 3
				// points.
				if(GameManager.me.onfinal==1)
				{
					GameManager.me.huit.Add(GameManager.me.list_match[GameManager.me.inlevel].teamA);
				}
				else if(GameManager.me.onfinal==2)
				{	
					GameManager.me.quatre.Add(GameManager.me.list_match[GameManager.me.inlevel].teamA);
				}
				else if(GameManager.me.onfinal==3)
				{	
					GameManager.me.demi.Add(GameManager.me.list_match[GameManager.me.inlevel].teamA);
				}
				else if(GameManager.me.onfinal==4)
				{	
					GameManager.me.finaliste = GameManager.me.list_match[GameManager.me.inlevel].teamA;
				}
			}

					else
			{
				GameManager.me.car[GameManager.me.list_match[GameManager.me.inlevel].teamB].point += 3;
				if(GameManager.me.onfinal==1)
				{
					GameManager.me.huit.Add(GameManager.me.list_match[GameManager.me.inlevel].teamB);
				}
				else if(GameManager.me.onfinal==2)
				{	
					GameManager.me.quatre.Add(GameManager.me.list_match[GameManager.me.inlevel].teamB);
				}
				else if(GameManager.me.onfinal==3)
				{	
					GameManager.me.demi.Add(GameManager.me.list_match[GameManager.me.inlevel].teamB);
				}
				else if(GameManager.me.onfinal==4)
				{	
					GameManager.me.finaliste = GameManager.me.list_match[GameManager.me.inlevel].teamB;
				}
			}
			refresh();
			Versus.Text = resulA+" Versus "+resulB;
			// inlevel must advance before animation calls make_match again, or the same match
			// would be simulated over and over.
			GameManager.me.inlevel++;
			StartCoroutine("animation");
		}
	}
	void hot(GameObject me)
	{
		Vector3 localScale = me.transform.localScale;
		TweenParms tParms= new TweenParms();
		// The target is built from localScale.x alone, so all three axes get the same value
		// whatever the y and z scales are.
		tParms.Prop("localScale", new Vector3(localScale.x*1.5f,localScale.x*1.5f,localScale.x*1.5f),true);
		tParms.Ease(EaseType.EaseInOutBounce);
		HOTween.Shake(me.transform,.1f,tParms, 0.1f, .12f);
	}
	IEnumerator animation()
	{
		yield return new WaitForSeconds(0.1f);
		make_match();
	}
	IEnumerator after()
	{
		// The music object is destroyed before Football loads.
		Destroy(GameObject.Find("music"));
		yield return new WaitForSeconds(1);
		
		Application.LoadLevel("Football");
		
    }
}

/*
 * Level picker with the same grid building and paging as MenuCreator, but without groups or team
 * slots. Two grids of ten numbered buttons are built just after Start. A button shows its stars
 * only when GameManager.me.level at its number minus one has a positive score. Paging by swipe or
 * arrow buttons locks input behind the ready flag until the select_menu spin finishes.
 */
using System.Collections;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class MenuLevel : MonoBehaviour {
	public int page;
	/// <summary>
	/// Never assigned in this class, so paging forward depends on the serialized value; at 0 the
	/// page cannot move forward.
	/// </summary>
	public int pagecount ;
	GameObject bt_droite ;
	GameObject bt_gauche ;
	GameManager GameManager;
	GameObject BuyAll ;
	GameObject bt_start ;
	GameObject image;
	public bool ready =true;
	public bool create = true;
	
	public int group=0;
	void Start () {
		GameManager = GameManager.me;
		StartCoroutine(wait());
		StartCoroutine(wait2());
	}
	
	IEnumerator wait2()
	{
		yield return new WaitForSeconds( .01f);
		if(create)
		{
			createGridMenu(14f,15f,5f,10f,-30f,21f,0f );
			createGridMenu(14f,15f,5f,10f,60f,21f,10f );
			
		}
	}
	
	void LateUpdate () {
	}
	void createGridMenu(float largeurBT, float hauteurBT, float nbCol, float nbBt, float bx, float by, float page)
	{
		int nbCols =  int.Parse(nbCol.ToString());

		for (int index = 0; index < nbBt; index++)
		{
			float PosX = bx + (largeurBT * (index % nbCols));
			float PosY = by - (hauteurBT * Mathf.RoundToInt(index / nbCols));
			GameObject btc = Instantiate(Resources.Load ("BtContainer"),  new Vector3(PosX, PosY,0), Quaternion.identity) as GameObject;
			
			// With the second grid's offset of 10, index 0 becomes level 11 and index 9 becomes
			// level 20.
			float inc = index + 1 + page;
			string lvl = inc.ToString();
			btc.name = lvl;



			TextMesh[] listTxt = btc.GetComponentsInChildren< TextMesh >();
		
			TextMesh LvlTxt = null;
		
			foreach (TextMesh txt in listTxt)
			{
				if (txt.gameObject.name.Contains("A_LevelText"))
				{
					LvlTxt = txt;
				}
			}


			GameObject btl = GameObject.Find(lvl+"/Locked");
			GameObject bts = GameObject.Find(lvl+"/Stars");

			btl.gameObject.SetActive(false);
			LvlTxt.gameObject.SetActive(true);

			// Button number inc maps to level[inc - 1], so level needs at least 20 entries for
			// both grids.
			if (GameManager.me.level[int.Parse(inc.ToString()) - 1].score > 0)
			{
			}
			else
			{
				bts.gameObject.SetActive(false);
			}

			GameObject TheBTtorename = GameObject.Find(lvl+"/BtBase");
			TheBTtorename.name = lvl;
			
			
			LvlTxt.text = inc.ToString();

		}
		
	}
	void On_SwipeEnd(Gesture gesture)
	{
		if(ready)
		{
			Debug.Log(""+gesture.swipe);
		if (gesture.swipe.ToString() == "Left"){
				if(page!=pagecount){ page++; ready=false;hot();}
			} 
			else if (gesture.swipe.ToString() == "Right" && page != 0){
				 page--;  ready=false;hot();
			}
		}
	}
	void On_TouchStart(Gesture gesture)
	{
		if(gesture.pickObject != null && ready)
		{
			Debug.Log("Gesture"+gesture.pickObject);
			if (gesture.pickObject.name == "droite" && page != pagecount)
			{
				page++;
				ready = false;
				hot();
			} else if  (gesture.pickObject.name == "gauche" && page != 0){
				page--;
				ready = false;
				hot();
			} else if  (gesture.pickObject.name == "BuyAll"){
				Debug.Log("J'achete Tous ce qui bouge");
				for(int i=0; i<GameManager.me.car.Count; i++)
				{
					GameManager.me.car[i].igot = true;
				}
			} else if (gesture.pickObject.name == "buy")
			{
				// In CarSelect the page is a car index: buying marks that car owned and pays its
				// cost. In any other scene it only charges igotlvl[page].
				if(Application.loadedLevelName == "CarSelect") 
				{
					GameManager.me.car[page].igot = true;
					GameManager.me.money-=GameManager.me.car[page].cost;
				} else { 
					GameManager.me.money-=GameManager.igotlvl[page];
				}
			}else if (gesture.pickObject.name == "Start")
			{
				
			}
			
		}
	}
	void hot()
	{
		GameObject roue = GameObject.Find("select_menu");
		TweenParms tParms= new TweenParms();
		tParms.Prop("rotation", new Vector3(0 ,360,0),true);
		tParms.Ease(EaseType.EaseOutQuart);
		tParms.OnComplete(readybis);
		HOTween.To(roue.transform, .25f, tParms);
	}
	void readybis()
	{
		Debug.Log("read");
		ready =true;
	}
	IEnumerator wait()
	{
		// Input opens one second after Start, whatever state ready is in.
		yield return new WaitForSeconds( 1);
		ready=true;
	}
}

/*
 * Team selection menu. A group label and up to four slots show the cars of the current group from
 * GameManager.me.car. Tapping a slot image stores that car as the player's pick and loads the
 * Loading scene. It also builds two numbered button grids and handles paging by swipe or arrow
 * buttons. Each page change spins select_menu and blocks input until the tween finishes; the ready
 * flag gates all touch and swipe handling and is set again by the tween callback, or by wait one
 * second after Start.
 */
using System.Collections;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class MenuCreator : MonoBehaviour {
	public int page;
	public int pagecount;
	GameObject bt_droite;
	GameObject bt_gauche;
	GameManager GameManager;
	GameObject BuyAll;
	GameObject bt_start;
	EasyFontTextMesh grouptxt;
	EasyFontTextMesh cost;
	EasyFontTextMesh buy;
	EasyFontTextMesh name;
	EasyFontTextMesh speed;
	GameObject image;
	public bool ready =true;
	public bool create = true;
	public int group = 0;
	public int i1 = 0;
	public int i2 = 0;
	public int i3 = 0;
	public int i4 = 0;
	void Start () {
		GameManager = GameManager.me;
		// Pages run from 0 to one less than the car count, so page also serves as a car index for
		// the buy button.
		pagecount = GameManager.me.car.Count - 1;
		bt_start = GameObject.Find("Start");
		BuyAll = GameObject.Find("BuyAll");
		grouptxt = GameObject.Find("group").GetComponent<EasyFontTextMesh>();
		refreshgroup();
		StartCoroutine(wait());
		StartCoroutine(wait2());
	}
	IEnumerator wait2()
	{
		yield return new WaitForSeconds( .01f);
		if(create)
		{
			// Two grids of ten buttons, five per row. The first sits at x -30 and is numbered 1 to
			// 10; the second sits at x 60 and, with its offset of 10, is numbered 11 to 20.
			createGridMenu(14f,15f,5f,10f,-30f,21f,0f );
			createGridMenu(14f,15f,5f,10f,60f,21f,10f );
			
		}
	}
	void refreshgroup()
	{
		if(group==0)
		{
			grouptxt.Text = "Group A";
		}
		if(group==1)
		{
			grouptxt.Text = "Group B";
		}
		if(group==2)
		{
			grouptxt.Text = "Group C";
		}
		if(group==3)
		{
			grouptxt.Text = "Group D";
		}
		if(group==4)
		{
			grouptxt.Text = "Group E";
		}
		if(group==5)
		{
			grouptxt.Text = "Group F";
		}
		if(group==6)
		{
			grouptxt.Text = "Group G";
		}
		if(group==7)
		{
			grouptxt.Text = "Group H";
		}

		// z counts matching cars from 1 and picks the slot objects image1, name1 and so on. i1 to
		// i4 record which car index fills each of the first four slots, for the image taps.
		int z = 1;
		for(int i=0;i<GameManager.me.car.Count;i++)
		{
			if(GameManager.me.car[i].group == group)
			{
				Debug.Log(i+"i"+GameManager.me.car[i].name);
				image = GameObject.Find("image"+z);
				name= GameObject.Find("name"+z).GetComponent<EasyFontTextMesh>();
				name.Text = ""+GameManager.me.car[i].name;
				speed= GameObject.Find("speed"+z).GetComponent<EasyFontTextMesh>();
				cost= GameObject.Find("cost"+z).GetComponent<EasyFontTextMesh>();
				// The speed and cost labels actually display the car's atk and def values.
				speed.Text = ""+GameManager.me.car[i].atk+"atk";
				cost.Text = ""+GameManager.me.car[i].def+"def";
			image.renderer.material.mainTexture = GameManager.me.car[i].texture;
			if(z==1){i1=i;};
			if(z==2){i2=i;};
			if(z==3){i3=i;};
			if(z==4){i4=i;};
				z ++;
			}
		}
	}
	void LateUpdate () {
		if(!ready)
		{
		}

	}
	void createGridMenu(float largeurBT, float hauteurBT, float nbCol, float nbBt, float bx, float by, float page)
	{
		int nbCols =  int.Parse(nbCol.ToString());

		for (int index = 0; index < nbBt; index++)
		{
			// index / nbCols is integer division, so rows are whole. Example: index 7 with five
			// columns lands in column 2, row 1, at x -30 + 28 = -2 and y 21 - 15 = 6.
			float PosX = bx + (largeurBT * (index % nbCols));
			float PosY = by - (hauteurBT * Mathf.RoundToInt(index / nbCols));
			GameObject btc = Instantiate(Resources.Load ("BtContainer"),  new Vector3(PosX, PosY,0), Quaternion.identity) as GameObject;
			float inc = index + 1 + page;
			string lvl = inc.ToString();
			// Naming the container after its number lets the path lookups below reach its Locked,
			// Stars and BtBase children.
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

			// levelStars is read at inc - 1, so it needs an entry for every button number built:
			// 20 for the two grids.
			if (GameManager.levelStars[int.Parse(inc.ToString()) - 1] > 0)
			{
			}
			else
			{
				bts.gameObject.SetActive(false);
			}

			GameObject TheBTtorename = GameObject.Find(lvl+"/BtBase");
			// The base is renamed to the number as well, so a touch on it picks an object named by
			// the level number.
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
				if(Application.loadedLevelName == "CarSelect") 
				{
					GameManager.me.car[page].igot = true;
					GameManager.me.money-=GameManager.me.car[page].cost;
				} else { 
					GameManager.me.money-=GameManager.igotlvl[page];
				}
			} else if (gesture.pickObject.name == "groupbt")
			{
				// Cycles through the eight groups, A to H, wrapping from 7 back to 0.
				if(group==7)
				{
					group = 0;
				}
				else
				{
					group+=1;
				}
				refreshgroup();
			} else if (gesture.pickObject.name == "image1")
			{
				GameManager.me.teamA = i1;
				GameManager.me.playerselect = i1;
				if(GameManager.me.coupe==0)
				{
					// Only when coupe is 0 is the opponent drawn at random from all cars; in a
					// cup, Loading takes it from the match list.
					GameManager.me.teamB = Random.Range(0,GameManager.me.car.Count);
				}
				Application.LoadLevel("Loading");
			} else if (gesture.pickObject.name == "image2")
			{
				GameManager.me.teamA = i2;
				GameManager.me.playerselect = i2;
				if(GameManager.me.coupe==0)
				{
					GameManager.me.teamB = Random.Range(0,GameManager.me.car.Count);
				}
				Application.LoadLevel("Loading");
			} else if (gesture.pickObject.name == "image3")
			{
				GameManager.me.teamA = i3;
				GameManager.me.playerselect = i3;
				if(GameManager.me.coupe==0)
				{
					GameManager.me.teamB = Random.Range(0,GameManager.me.car.Count);
				}
				Application.LoadLevel("Loading");
			} else if (gesture.pickObject.name == "image4")
			{
				GameManager.me.teamA = i4;
				GameManager.me.playerselect = i4;
				if(GameManager.me.coupe==0)
				{
					GameManager.me.teamB = Random.Range(0,GameManager.me.car.Count);
				}
				Application.LoadLevel("Loading");
			} else if (gesture.pickObject.name == "Start")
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
		// Input stays blocked until this callback sets ready again.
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
		yield return new WaitForSeconds( 1);
		ready=true;
	}

}

/*
 * Runs a car or level picker in which page indexes GameManager.me.car, and buy and Start branch on
 * whether the loaded scene is CarSelect. Start fills image0 to image3 with the chosen group's
 * cars. LateUpdate rewrites name, speed, cost and the last image slot only while a page turn runs.
 * A tap on a numbered grid base picks that level directly and tears down the menu controls.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class groupselect : MonoBehaviour
{

	public  int page;
	public  int pagecount;
	private GameObject bt_droite;
	private GameObject bt_gauche;
	private GameManager GameManager;
	private GameObject BuyAll;
	private GameObject bt_start;
	private EasyFontTextMesh money;
	private EasyFontTextMesh cost;
	private EasyFontTextMesh buy;
	private EasyFontTextMesh name;
	private EasyFontTextMesh speed;

	private GameObject image;
	public int group;
	// Use this for initialization
	void Start ()
	{
		
		GameManager = GameManager.me;
		// Last valid index: with six cars, pagecount is 5.
		pagecount = GameManager.me.car.Count - 1; 
		bt_start = GameObject.Find("Start");
		BuyAll = GameObject.Find("BuyAll");
		money = GameObject.Find("money").GetComponent<EasyFontTextMesh>();
		cost = GameObject.Find("cost").GetComponent<EasyFontTextMesh>();
		name = GameObject.Find("name").GetComponent<EasyFontTextMesh>();
		speed = GameObject.Find("speed").GetComponent<EasyFontTextMesh>();
		
		buy = GameObject.Find("buy").GetComponent<EasyFontTextMesh>();
		bt_gauche = GameObject.Find(gameObject.name +"/gauche");
		bt_droite = GameObject.Find(gameObject.name +"/droite");
		// The chosen group's cars go to image0..image3 in turn: slot x takes the group's x-th car.
		for (int x = 0; x < 4; x++)
		{	int n = 0;
			for (var c=0;c<GameManager.me.car.Count;c++)
			{
				// n counts this group's cars, and the post-increment compares before counting.
				// With the group's cars at indices 2, 5 and 6, image0 gets car 2, image1 car 5 and
				// image2 car 6. image keeps the last slot found, which LateUpdate later
				// retextures.
				if (GameManager.me.car[c].group == group && n++ == x)
				{
				image=GameObject.Find("image"+x);
				image.renderer.sharedMaterial.mainTexture=  GameManager.me.car[c].texture;     
					}
			}

		
		}
		StartCoroutine(wait());
		StartCoroutine(wait2());
		
	}
	
	public bool ready=true;
	public bool create=true;

	IEnumerator wait2() {
		yield return new WaitForSeconds(0.01f);
		if(create){
			createGridMenu(14f, 15f, 5f, 10f, -30f,21f,0f);
			createGridMenu(14f, 15f, 5f, 10f, 60f,21f,10f);
		}
	}
	
	
	// Update is called once per frame
	void LateUpdate ()
	{
		// Car labels refresh only while a page turn is running, i.e. between a swipe or tap and
		// readybis.
		money.Text =""+GameManager.me.money+"$";
		if(!ready)
		{
			name.Text ="" + GameManager.me.car[page].name;
			speed.Text="Speed :"+GameManager.me.car[page].speed+"";
			cost.Text ="Cost :"+ GameManager.me.car[page].cost;
			image.renderer.sharedMaterial.mainTexture=  GameManager.me.car[page].texture;
		}

		if(page == 0)
		{
			bt_gauche.SetActive(false);
			
		}
		else
		{
			bt_gauche.SetActive(true);
		}
		
		if(page == pagecount)
		{
			bt_droite.SetActive(false);
		}
		else
		{
			bt_droite.SetActive(true);	
		}
		
	}

	/// <summary>
	/// Lays out nbBt buttons, nbCol to a row, numbered from page+1; with five columns, button 8
	/// sits at column 2, row 1. Each BtBase is renamed to its number so the final else of
	/// On_TouchStart can parse it as a level.
	/// </summary>
	void createGridMenu	(float largeurBT, float hauteurBT,float nbCol,float nbBt,float bx,float by,float page)
	{

		int nbCol_int =int.Parse(nbCol.ToString());				
		for(int i=0; i<nbBt; i++)
		{
			float posx = bx + (largeurBT * (i % nbCol_int));
			float posy = by - (hauteurBT * Mathf.RoundToInt(i / nbCol_int));
			
			GameObject obj = Instantiate(Resources.Load("BtContainer"), new Vector3(posx,posy,0), Quaternion.identity) as GameObject;

			float number = i+1+page;
			string nom = number.ToString();
			obj.name= nom;
			TextMesh[] childTexts = obj.GetComponentsInChildren<TextMesh>();

			TextMesh text_level = null;
			foreach (TextMesh childText in childTexts) {
				if(childText.gameObject.name.Contains("A_LevelText")){
					text_level = childText;
				}
			}

			GameObject locked= GameObject.Find(nom+"/Locked");
			GameObject stars= GameObject.Find(nom+"/Stars");
			locked.gameObject.SetActive(false);
			text_level.gameObject.SetActive(true);
	
									// levelStars is read at number-1, so button 1 uses entry 0;
									// stars hide when that entry is zero.
									if(this.GameManager.levelStars[int.Parse(number.ToString())-1 ] > 0){

									}
									else {
										
					stars.gameObject.SetActive(false);
					}
				
			GameObject box= GameObject.Find(nom+"/BtBase");
			box.name= nom;
			
			
			
			text_level.text = number.ToString();
			
		}
		
		
	}



	private void On_SwipeEnd (Gesture gesture){
		if(ready)
		{
			Debug.Log(""+ gesture.swipe);

			if(gesture.swipe.ToString() == "Left")
			{
				if(page != pagecount)
				{
					page++;
					ready=false;
					hot ();
				}
			}
			
			
			if(gesture.swipe.ToString() == "Right")
			{
				if(page != 0)
				{
					page--;
					ready=false;
					hot ();
				}
			}
		}

	}
	
	
	
	
	
	private void On_TouchStart (Gesture gesture){
		
		if( gesture.pickObject != null && ready)
		{
			//Si l'on touche un bouton....
			
			Debug.Log("Gesture"+ gesture.pickObject);

			// Bounds rest on LateUpdate hiding the arrow at the first and last page.
			if(gesture.pickObject.name == "droite")
			{

				page++;
				ready=false;
				hot ();
			}
			
			else if(gesture.pickObject.name == "gauche")
			{

				page--;
				ready=false;
				hot ();
			}
			
			else if(gesture.pickObject.name == "BuyAll")
			{

				Debug.Log("J'achete Tous ce qui bouge");
				// Marks every car owned without touching money.
				for(int i=0;i<GameManager.me.car.Count;i++)
				{
					GameManager.me.car[i].igot = true;
				}
				
			}
			
			else if(gesture.pickObject.name == "buy")
			{

				// In CarSelect, buying marks the car owned and charges its cost. Elsewhere it
				// charges igotlvl[page] and records no ownership.
				if(Application.loadedLevelName == "CarSelect")
				{
				GameManager.me.car[page].igot = true;
					GameManager.me.money -=  GameManager.me.car[page].cost;
				}else{
				
					GameManager.me.money -=  this.GameManager.igotlvl[page];

	
				}
				
			}
			
			else if(gesture.pickObject.name == "Start")
			{
			
				// In CarSelect the page becomes incar, then a multiplayer server goes to
				// LevelSelect and everyone else to level. Outside CarSelect, multiplayer ignores
				// the tap; otherwise inlevel is page+1, so page 0 opens level 1, and parking2
				// loads.
				if(Application.loadedLevelName == "CarSelect")
				{
					GameManager.me.incar = page;

					if( GameManager.me.iamserver && GameManager.me.multi)
					{
						Application.LoadLevel("LevelSelect");

					}
					else
					{
						gameObject.transform.position = new Vector3(-5000,0,0);
						Application.LoadLevel("level");
					}
				}else{

					if(this.GameManager.multi){
						return;
					}
				this.GameManager.inlevel=page+1;
				Application.LoadLevel("parking2");
				}

			}
			
			
			
			else
			{
				// The picked name must be an integer, which holds for grid bases renamed by
				// createGridMenu: tapping 12 sets inlevel to 12. The menu then moves to x -5000
				// and its controls are destroyed.
				this.GameManager.inlevel=int.Parse(gesture.pickObject.name);
				Application.LoadLevel("parking2");
				CancelInvoke("up");
				gameObject.transform.position = new Vector3(-5000,0,0);

				Destroy(bt_droite);
				Destroy(bt_gauche);
				Destroy(bt_start);
				Destroy(money.gameObject);
				Destroy(buy.gameObject);
				Destroy(cost.gameObject);

			}
			
		}
	}

	/// <summary>
	/// Spins select_menu 360 degrees on Y, relative to its angle, in 0.25 s; readybis then reopens
	/// input.
	/// </summary>
	void hot()
	{
		GameObject roue = GameObject.Find("select_menu");
		TweenParms tweenParms = new TweenParms();
		tweenParms.Prop("rotation", new Vector3(0, 360, 0),true );
		tweenParms.Ease(EaseType.EaseOutQuart);
		tweenParms.OnComplete(readybis);
		
		HOTween.To(roue.transform, 0.25f, tweenParms );
	}
	
	void readybis()
	{
		
		Debug.Log("read");
		ready=true;
	}
	
	/// <summary>
	/// Opens input one second after Start.
	/// </summary>
	IEnumerator wait() {
		yield return new WaitForSeconds(1);
		ready = true;	
	}
}

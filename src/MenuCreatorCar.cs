/*
 * Runs a paged car shop where page indexes GameManager.me.car, and swipes or the arrow buttons
 * step it while select_menu spins. The ready flag gates input: a page turn clears it, and the
 * spin's completion callback readybis sets it again. LateUpdate refreshes the car name, cost and
 * texture only while ready is false. Each frame it also decides, from the page and from ownership,
 * which arrows and which of Start, buy and BuyAll are visible.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class MenuCreatorCar : MonoBehaviour
{

	public  int page;
	public  int pagecount;
	private GameObject bt_droite;
	private GameObject bt_gauche;
	private GameManager GameManager;
	public AudioSource son;
	private GameObject BuyAll;
	private GameObject bt_start;
	private EasyFontTextMesh money;
	private EasyFontTextMesh cost;
	public GameObject buy;
	private EasyFontTextMesh name;
	private EasyFontTextMesh speed;
	public GameObject aile;
	private GameObject image;
	// Use this for initialization
	void Start ()
	{
		
		GameManager = GameManager.me;
		// pagecount is the last valid index, not the car count: with four cars it is 3.
		pagecount = GameManager.me.car.Count - 1; 
		bt_start = GameObject.Find("Start");
		BuyAll = GameObject.Find("BuyAll");
		money = GameObject.Find("money").GetComponent<EasyFontTextMesh>();
		cost = GameObject.Find("cost").GetComponent<EasyFontTextMesh>();
		name = GameObject.Find("name").GetComponent<EasyFontTextMesh>();
		speed = GameObject.Find("speed").GetComponent<EasyFontTextMesh>();
		image = GameObject.Find("image");
		aile.renderer.material.mainTexture= GameManager.me.car[page].texture;
		
		bt_gauche = GameObject.Find(gameObject.name +"/gauche");
		bt_droite = GameObject.Find(gameObject.name +"/droite");
		bt_gauche.SetActive(false);
		StartCoroutine(wait());
		StartCoroutine(wait2());
		name.Text =""+ GameManager.me.car[page].name;
		cost.Text ="Cost  "+ GameManager.me.car[page].cost;
		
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
		money.Text ="S"+GameManager.me.money;
		// During a turn the cost label reads page*100000, so page 3 shows Cost: 300000, the same
		// amount buy deducts.
		if(!ready)
		{
			name.Text =""+ GameManager.me.car[page].name;
			cost.Text ="Cost: "+ page*100000;
			aile.renderer.material.mainTexture= GameManager.me.car[page].texture;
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
		
		if(GameManager.me.car[page].igot)
		{
			bt_start.SetActive(true);
			cost.gameObject.SetActive(false);
			buy.gameObject.SetActive(false);
			BuyAll.SetActive(false);
			
		}
		else
		{
			cost.gameObject.SetActive(true);
			bt_start.SetActive(false);
			buy.gameObject.SetActive(true);
			BuyAll.SetActive(true);
		}
		
		
	
		
		// buy stays visible only if the ownership block above showed it and the price fits: at
		// page 2 with 150000 money, 200000 is too much and buy hides.
		if(page*100000<= GameManager.me.money && buy.gameObject.activeSelf)
		{
			buy.SetActive(true);
		}
		else
		{
			buy.SetActive(false);
		}
		
	}

	/// <summary>
	/// Lays out nbBt buttons, nbCol to a row, numbered from page+1. With five columns, i 7 is
	/// column 2 and row 1 by integer division, so the first grid puts button 8 at x -30+28=-2, y
	/// 21-15=6.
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
			
			// Buttons count from 1 but levelStars counts from 0, so button 8 reads levelStars[7];
			// its stars stay only when that entry is above zero.
			if(this.GameManager.levelStars[int.Parse(number.ToString())-1 ] > 0){
				
			}
			else {
				
				stars.gameObject.SetActive(false);
				
			}
			
			// The base takes the number as its name, so a tap on it reports that number as the
			// picked object.
			GameObject box= GameObject.Find(nom+"/BtBase");
			box.name= nom;
			
			
			
			text_level.text = number.ToString();
			
		}
		
		
	}



	private void On_SwipeEnd (Gesture gesture){
	  	if(ready)
		{
			Debug.Log(""+ gesture.swipe );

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
			
			// There is no bound check here; LateUpdate hides each arrow at the end it would step
			// past, so a visible arrow keeps page in range.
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
				
			}
			
			else if(gesture.pickObject.name == "buy")
			{
				if(son!=null){
					son.Play();
				}
				GameManager.me.car[page].igot=true;
				
				GameManager.me.money -=  page*100000;
				
			}
			
			else if(gesture.pickObject.name == "Start")
			{
				if(son!=null){
					son.Play();
				}
				GameManager.me.incar = page;
				Application.LoadLevel("Selection_Map");
				
				
				
			}
			
			
			
			else
			{
				Debug.Log("J'ai cliqué on sais pas ou");
			}
			
		}
	}

	public void unibill (){

			if (son != null) {
				son.Play ();
			}
	}
	/// <summary>
	/// Turns select_menu a full 360 degrees on Y, relative to its current angle, in 0.25 s;
	/// readybis then reopens input.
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
	
	IEnumerator wait() {
		yield return new WaitForSeconds(1);
		ready = true;	
	}
}

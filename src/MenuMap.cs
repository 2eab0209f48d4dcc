/*
 * Runs a level map laid out as three pages of ten numbered buttons placed 10 units apart on x.
 * Each page change moves this object 10 units with a bouncing tween. Input waits on ready, which
 * readybis at the tween's end or the one-second wait coroutine sets again. LateUpdate shows each
 * arrow only where a further page exists. Tapping any other picked object loads the level named
 * after it.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class MenuMap : MonoBehaviour
{

	public  int page;
	public  int pagecount;
	public GameObject bt_droite;
	public GameObject bt_gauche;
	public AudioSource son;
	private GameObject BuyAll;
	private GameObject bt_start;
	public EasyFontTextMesh txt;
	private GameObject image;
	public float largeurBT;
	public float hauteurBT;
	public float nbCol;
	public float nbBt;
	public float bx;
	public float by;
	public GameObject bouton;
	public GameObject Map;
	public bool ihave_select=false;
	// Use this for initialization
	IEnumerator Start ()
	{
		// Input opens 0.4 s after start, once wait2 has laid out the buttons at 0.01 s.
		bt_gauche.SetActive(false);
		StartCoroutine("wait2");
		yield return new WaitForSeconds(0.4f);
		ready=true;
	}
	
	public bool ready=true;
	public bool create=true;

		IEnumerator wait2() {
			yield return new WaitForSeconds(0.01f);
		if(create){

			// Page offsets 0, 10 and 20 number the buttons 1 to 30, and the x origins -4, 6 and 16
			// match the 10-unit step of hot_cam.
			createGridMenu(2f, 1.5f, 5f, 10f, -4f, 1f, 0f);
			createGridMenu(2f, 1.5f, 5f, 10f, 6f, 1f, 10f);
			createGridMenu(2f, 1.5f, 5f, 10f, 16f, 1f, 20f);
		}
		}
	
	
	// Update is called once per frame
	void LateUpdate ()
	{

		if(page != 0)
		{
			bt_gauche.SetActive(true);
			
		}
		else
		{
			bt_gauche.SetActive(false);
		}
		
		if(pagecount <=page)
		{
			bt_droite.SetActive(false);
		}
		else
		{
			bt_droite.SetActive(true);	
		}

	}

	void createGridMenu	(float largeurBT, float hauteurBT,float nbCol,float nbBt,float bx,float by,float page)
	{
		
		int nbCol_int =int.Parse(nbCol.ToString());				
		for(int i=0; i<nbBt; i++)
		{
			float posx = bx + (largeurBT * (i % nbCol_int));
			float posy = by - (hauteurBT * Mathf.RoundToInt(i / nbCol_int));
			
			GameObject obj = Instantiate(bouton, new Vector3(posx,posy,0), Quaternion.identity) as GameObject;
			
			float number = i+1+page;
			string nom = number.ToString();
			obj.name= nom;
			// Each button is parented to Map, so hiding Map hides them all.
			obj.transform.parent=Map.transform;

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
					hot_cam(10);
				}
			}
			
			
			if(gesture.swipe.ToString() == "Right")
			{
				if(page != 0)
				{
					page--;
					ready=false;
					hot_cam_gauche(10);
				}
			}
		}
		
	}
	
	
	
	
	
	private void On_TouchStart (Gesture gesture){
		
		if( gesture.pickObject != null && ready)
		{
			//Si l'on touche un bouton....
			
			if(gesture.pickObject.name == "droite")
			{
				
				// Both the tween and wait clear or hold ready: wait reopens it after one second,
				// and readybis sets it at the tween's end as well.
				hot_cam(10);
				StartCoroutine("wait");
				page++;
				
			}
			
			else if(gesture.pickObject.name == "gauche")
			{
				
				hot_cam_gauche(10);
				StartCoroutine("wait");
				page--;
			}
			
			else
			{
				// Any other picked object must be named as an integer. A button named 7 sets
				// inlevel to 7 and loads Level7, while other names throw in int.Parse.
				Map.SetActive(false);
				txt.Text="Loading";
				GameManager.me.inlevel=int.Parse(gesture.pickObject.name);
				Application.LoadLevel("Level"+gesture.pickObject.name);
			}
			
		}
	}

	void hot()
	{
		GameObject roue = GameObject.Find("select_menu");
		TweenParms tweenParms = new TweenParms();
		tweenParms.Prop("rotation", new Vector3(0, 360, 0),true );
		tweenParms.Ease(EaseType.EaseOutQuart);
		tweenParms.OnComplete(readybis);
		
		HOTween.To(roue.transform, 1.5f, tweenParms );
	}
	/// <summary>
	/// Moves to an absolute target: current x plus the offset, with y 0 and z -10, over one second.
	/// hot_cam_gauche mirrors this leftward.
	/// </summary>
	void hot_cam(float plus)
	{
		TweenParms tweenParms = new TweenParms();
		tweenParms.Prop("position", new Vector3(this.transform.position.x + plus, 0, -10), false );
		tweenParms.Ease(EaseType.EaseInOutBounce);
		tweenParms.OnComplete(readybis);
		
		HOTween.To(this.transform, 1, tweenParms );
	}
	void hot_cam_gauche(float plus)
	{
		Debug.Log("read");
		TweenParms tweenParms = new TweenParms();
		tweenParms.Prop("position", new Vector3(this.transform.position.x - plus, 0, -10), false );
		tweenParms.Ease(EaseType.EaseInOutBounce);
		tweenParms.OnComplete(readybis);
		
		HOTween.To(this.transform, 1, tweenParms );
	}
	void readybis()
	{
		
		Debug.Log("read");
		ready=true;
	}
	IEnumerator wait() {
		ready=false;
		yield return new WaitForSeconds(1);
		ready = true;	
	}
}

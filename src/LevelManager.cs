/*
 * Runs one timed round. A per-second countdown writes to the Message label, then a per-second
 * clock counts the time field down on TimerLabel. The round ends when time runs out or GameOver is
 * called. Both ticks are started with InvokeRepeating and stopped with CancelInvoke by method
 * name, so the names decompte, Clock and hideMessage must stay in step with those strings.
 * GameOver leads to showResults, whose coroutine turns the seconds left into score, adds it to
 * GameManager.me.money, swaps the direction controls for the return and restart buttons, and saves
 * progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
public class LevelManager : MonoBehaviour
{
	
		const float MphtoMps = 2.237f;

		public EasyFontTextMesh TimerLabel;
		public EasyFontTextMesh Message;
		public EasyFontTextMesh ArkPointsTEXT;
		public EasyFontTextMesh DriftPointsTEXT;
		public EasyFontTextMesh LevelScoreTEXT;
		public EasyFontTextMesh PackFoundedTEXT;
		public EasyFontTextMesh ResultsGUITEXT;
		public EasyFontTextMesh TotalMoneyTEXT;
		public EasyFontTextMesh ScoreTEXT;
		public EasyFontTextMesh SpeedTEXT;

		GameObject BtGarage;
		GameObject BtRestart;

		GameObject BlackMASK;
		GameObject controleGUI;
		GameObject EndRaceGUIContainer;

		Camera TheCamera;
		GameObject[] StartPoint;

		public AudioSource GameMusic;
		public AudioSource ImpactSound;
		public AudioSource SwooshSound;

		public int PackFounded;		
		public int ArkCollected;
		public int score;
		public int AirTimeBonus;
		public int TotalAirTime;
		public int drift;
		
		public GameObject Park;
		
		public GameObject objreturn;
		public GameObject objrestart;
		public int time = 60;
		public int countDownTime = 4;

		public GameObject[] target;
		/// <summary>
		/// Static flags survive a scene reload, which is why Awake resets them each time the level
		/// loads.
		/// </summary>
		private static bool gameStarted = false;
		private static bool gameEnded = false;
		private static bool canNotSlowMotion = false;
		
		private static bool gamePaused = false;
		public bool GamePaused = false;

		private float minairtime = 0.5f;
		private float airstart;
		public int mod;
		public Transform anticheat;
		public GameObject[] voiture;
		public GameObject[] map;
	void Awake()
	{	
		gameStarted = false;
		canNotSlowMotion = false;
		AirTimeBonus = 0;
		TotalAirTime = 0;
		gamePaused = false;
	}
	void Start()
	{
		GameObject GStats = GameObject.Find("GameManager");
		Debug.Log("GameStart");
		StartPoint = GameObject.FindGameObjectsWithTag("Respawn");
		Message = GameObject.Find("level").GetComponent<EasyFontTextMesh>();
		TimerLabel = GameObject.Find("time").GetComponent<EasyFontTextMesh>();
		objreturn.SetActive(false);
		objrestart.SetActive(false);
		
		// The first tick runs at once, so countDownTime 4 shows 3, 2, 1 and starts the round on
		// the fourth tick, about three seconds in.
		InvokeRepeating("decompte", 0.0f, 1.0f);

		Message.Text = "12";
	}
	void decompte()
	{
		Debug.Log("decompte");
		countDownTime--;
		
		// At zero the countdown cancels itself and hands over to Clock, which waits a second
		// before its first tick, so time 60 shows 59 after one second of play.
		if (countDownTime <= 0)
		{
			gameStarted = true;
			Message.Text = string.Empty;
			CancelInvoke("decompte");
			InvokeRepeating("hideMessage", 1.0f ,1.0f);
			InvokeRepeating("Clock", 1.0f, 1.0f);
		
		}
		else
		{
			Message.Text = countDownTime.ToString();
		}
	}
	
	void updatescore()
	{
	}
	void LateUpdate()
	{
	}

	
	void hideMessage()
	{
		CancelInvoke("hideMessage");
	}
	/// <summary>
	/// Counts the pickup, spawns the Park effect where it stood, removes the pickup at once and the
	/// effect after three seconds.
	/// </summary>
	public void Ark(GameObject arkobj)
	{
		ArkCollected++;
		SwooshSound.Play();
		GameObject t = Instantiate(Park, arkobj.transform.position, Quaternion.identity) as GameObject;
		Destroy(arkobj);
		Destroy(t,3f);
	}
	
	void Clock()
	{
		time--;
		TimerLabel.Text = time.ToString();
		// Timeout path: the clock is stopped before GameOver runs, and timeScale is set back to
		// normal speed.
		if (time <= 0)
		{
			StopClock();
			StartCoroutine(GameOver("timesup"));
			canNotSlowMotion = true;
			
			Time.timeScale = 1f;
		}
	}

	
	void cleanInvokes()
	{
		CancelInvoke("Clock");
	}

	public IEnumerator GameOver(string reason)
	{

		// Nothing happens unless the round has started. Both known reasons clear gameStarted, so
		// any later call shows nothing.
		if (gameStarted) 
		{	
			CancelInvoke("Clock");
			if (reason == "timesup") {
				Message.gameObject.SetActive(true);
					Message.Text = "TIME UP !";
					gameStarted = false;
					
			}
			if (reason == "crash")
			{
				Message.gameObject.SetActive(true);
				Message.Text = "CRASHED";
				
				gameStarted = false;
			}
			yield return new WaitForSeconds(1);
			showResults();
		}
		
	}

	public void showResults()
	{
		CancelInvoke("Clock");
		StartCoroutine("DelayedScoreShow");
		
		if (Application.platform == RuntimePlatform.Android)
		{
		}
	}
	void startDelayedCoroutine()
	{
		Debug.Log("startDelayedCoroutine");
	}
	IEnumerator DelayedScoreShow()
	{
		// Score is the seconds left times 100. A timeout leaves time at 0 and scores 0, while
		// ending with 25 s left scores 2500.
		score = time * 100;
		GameManager.me.money += score;

				Message.Text ="Finish \n you win "+score.ToString()+"\n Total Money "+GameManager.me.money.ToString();
		
		
				yield return new WaitForSeconds(0.75f); 

				if(score!=0){
					  GameManager.me.inlevel++;	
					 
				}
				objreturn.SetActive(true);
				objrestart.SetActive(true);
				// GameObject.Find only reaches active objects, so these four direction controls
				// must still be active when this runs.
				GameObject.Find("droite").SetActive(false);
				GameObject.Find("gauche").SetActive(false);
				GameObject.Find("haut").SetActive(false);
				GameObject.Find("bas").SetActive(false);

				yield return new WaitForSeconds(0.25f);

				yield return new WaitForSeconds(0.25f);
				
		// Saving comes after money and inlevel have been updated above.
		GameManager.me.saveProgress();

				showContinueBT();
				StopCoroutine("DelayedScoreShow");
	}
	void showContinueBT()
	{
		Debug.Log("ShowContinueBT");
	}

	void StopClock() 
	{
		CancelInvoke("Clock");
	}

	
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's state, kept across scenes: money, the level reached, the teams (or cars) and the
/// cup's rounds. The scene's inspector fills the lists; money and inlevel are saved.
/// </summary>
public class GameManager : MonoBehaviour
{
	public static GameManager me;

	[System.Serializable]
	public class Car
	{
		public string name;
		public Texture texture;
		public int group;
		public int atk;
		public int def;
		public int cost;
		public int speed;
		public int point;
		public bool igot;
	}

	[System.Serializable]
	public class Match
	{
		public int teamA;
		public int teamB;
	}

	[System.Serializable]
	public struct Level
	{
		public int score;
	}

	public int money;
	// Levels are numbered from 1.
	public int inlevel = 1;
	public int incar;
	public int coupe;
	// -1 while the cup has no finalist.
	public int finaliste = -1;
	public int onfinal;
	public int playerselect;
	public int teamA;
	public int teamB;
	public bool iamserver;
	public bool multi;
	public List<Car> car = new List<Car>();
	public List<Match> list_match = new List<Match>();
	// Winners of the round of sixteen, the quarter and the semi finals, by team index.
	public List<int> huit = new List<int>();
	public List<int> quatre = new List<int>();
	public List<int> demi = new List<int>();
	// By level number minus one, for the grids of levels 1 to 20.
	public int[] levelStars = new int[20];
	public int[] igotlvl = new int[20];
	public Level[] level = new Level[20];
	// Scores by level number, for the map of levels 1 to 30.
	public int[] lvl = new int[31];

	void Awake ()
	{
		// The first scene is loaded again from other scenes; the state that was kept stays the one.
		if(me != null)
		{
			Destroy(gameObject);
			return;
		}
		me = this;
		DontDestroyOnLoad(gameObject);
		money = PlayerPrefs.GetInt("money", money);
		inlevel = PlayerPrefs.GetInt("inlevel", inlevel);
	}

	public void saveProgress ()
	{
		PlayerPrefs.SetInt("money", money);
		PlayerPrefs.SetInt("inlevel", inlevel);
		PlayerPrefs.Save();
	}
}

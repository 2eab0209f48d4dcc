using UnityEngine;
using Xunit;

// The stand-in engine is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scenes as a player would.
/// </summary>
static class Play
{
	/// <summary>
	/// A first start with nothing saved: the Menu, with the GameManager, is built.
	/// </summary>
	public static GameManager Start()
	{
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		Scenes.Register();
		Load("Menu");
		return GameManager.me;
	}

	/// <summary>
	/// Builds the scene; its scripts start with the next frame.
	/// </summary>
	public static void Load(string scene)
	{
		Application.LoadLevel(scene);
		Engine.Run(Engine.Step);
	}

	public static void Tap(string name)
	{
		EasyTouch.Tap(GameObject.Find(name));
		Engine.Run(Engine.Step);
	}

	public static string Text(string name) { return GameObject.Find(name).GetComponent<EasyFontTextMesh>().Text; }

	public static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
}

using UnityEngine;
using Xunit;

// The stand-in engine is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameManagerTests
{
	static void Start()
	{
		Engine.Reset();
		Scenes.Register();
		Application.LoadLevel("Menu");
		Engine.Run(Engine.Step);
	}

	[Fact]
	public void ProgressIsSavedAndTheStateOutlivesLevelLoads()
	{
		PlayerPrefs.DeleteAll();
		Start();
		GameManager.me.money = 1200;
		GameManager.me.inlevel = 4;
		GameManager.me.saveProgress();
		GameManager kept = GameManager.me;
		kept.teamA = 7;
		Application.LoadLevel("Football");
		Engine.Run(Engine.Step);
		Assert.NotNull(GameObject.Find("level"));
		Assert.Same(kept, GameObject.Find("GameManager").GetComponent<GameManager>());
		Application.LoadLevel("Menu");
		Engine.Run(Engine.Step);
		Assert.Null(GameObject.Find("time"));
		Assert.Same(kept, GameManager.me);
		Assert.Equal(7, GameManager.me.teamA);

		Start();
		Assert.Equal(1200, GameManager.me.money);
		Assert.Equal(4, GameManager.me.inlevel);
		Assert.Equal(-1, GameManager.me.finaliste);
	}
}

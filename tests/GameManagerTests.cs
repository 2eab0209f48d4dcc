/*
 * Checks that the GameManager built in Menu survives scene loads as GameManager.me with its fields
 * kept, and that saveProgress stores money and inlevel for a fresh engine to read back.
 */
using UnityEngine;
using Xunit;

public class GameManagerTests
{
	[Fact]
	public void ProgressIsSavedAndTheStateOutlivesLevelLoads()
	{
		GameManager kept = Play.Start();
		kept.money = 1200;
		kept.inlevel = 4;
		kept.saveProgress();
		kept.teamA = 7;
		Play.Load("Football");
		Assert.NotNull(GameObject.Find("level"));
		Assert.Same(kept, Play.Find<GameManager>("GameManager"));
		Play.Load("Menu");
		Assert.Null(GameObject.Find("time"));
		Assert.Same(kept, GameManager.me);
		Assert.Equal(7, GameManager.me.teamA);

		// Reset keeps PlayerPrefs, so the new GameManager loads the saved 1200 and 4, and
		// finaliste starts at -1.
		Engine.Reset();
		Scenes.Register();
		Play.Load("Menu");
		Assert.NotSame(kept, GameManager.me);
		Assert.Equal(1200, GameManager.me.money);
		Assert.Equal(4, GameManager.me.inlevel);
		Assert.Equal(-1, GameManager.me.finaliste);
	}
}

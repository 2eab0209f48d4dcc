/*
 * Plays the team-selection menu that Play.Start shows, the Loading scene's fixture logic and the
 * Football match. Each test checks GameManager fields, on-screen texts and scene changes. Cup sets
 * up a cup round with fixed pairings before Loading runs. The match tests read LevelManager state
 * and the money and level kept in PlayerPrefs after the end screen.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Team selection, the fixture and the match.
/// </summary>
public class CupTests
{
	[Fact]
	public void ATeamTapPicksTheTeamsAndLoadsTheFixture()
	{
		GameManager game = Play.Start();
		// The menu needs about a second before its team cards are filled.
		Engine.Run(1.1f);
		Assert.Equal("Group A", Play.Text("group"));
		Assert.Equal("Mexico", Play.Text("name3"));
		Assert.Equal("93atk", Play.Text("speed3"));
		Assert.Equal("76def", Play.Text("cost3"));
		// The third card is index 2. It becomes both teamA and playerselect, and an opponent from
		// the team list is set as teamB.
		Play.Tap("image3");
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.Equal(2, game.teamA);
		Assert.Equal(2, game.playerselect);
		Assert.InRange(game.teamB, 0, game.car.Count - 1);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheGroupButtonStepsThroughTheGroupsAndWraps()
	{
		Play.Start();
		Engine.Run(1.1f);
		// Eight groups, A to H. The eighth tap wraps back to A.
		foreach (string group in new[] { "B", "C", "D", "E", "F", "G", "H", "A" })
		{
			Play.Tap("groupbt");
			Assert.Equal("Group " + group, Play.Text("group"));
		}
		// One more tap shows group B again, whose first card is Spain.
		Play.Tap("groupbt");
		Assert.Equal("Spain", Play.Text("name1"));
	}

	[Fact]
	public void ArrowsAndSwipesTurnTheWheelOnePageAtATime()
	{
		Play.Start();
		Engine.Run(1.1f);
		MenuCreator menu = Play.Find<MenuCreator>("menu");
		Play.Tap("droite");
		// The second tap comes while the wheel is still turning, so only one page is counted.
		Play.Tap("droite");
		Assert.Equal(1, menu.page);
		Engine.Run(0.3f);
		Assert.Equal(360f, GameObject.Find("select_menu").transform.rotation.eulerAngles.y);
		EasyTouch.Swipe(SwipeDirection.Left);
		Engine.Run(0.3f);
		Assert.Equal(2, menu.page);
		EasyTouch.Swipe(SwipeDirection.Right);
		Engine.Run(0.3f);
		// A swipe right goes back to page 1, and the left arrow goes to 0. Neither input goes
		// below page 0.
		Play.Tap("gauche");
		Engine.Run(0.3f);
		Assert.Equal(0, menu.page);
		EasyTouch.Swipe(SwipeDirection.Right);
		Play.Tap("gauche");
		Assert.Equal(0, menu.page);
	}

	[Fact]
	public void BuyChargesTheLevelPriceOfThePageAndBuyAllOwnsEveryTeam()
	{
		GameManager game = Play.Start();
		Engine.Run(1.1f);
		game.money = 5000;
		// Page 1 is shown before buying, so the charge is igotlvl[1].
		Play.Tap("droite");
		Engine.Run(0.3f);
		Play.Tap("buy");
		Assert.Equal(5000 - game.igotlvl[1], game.money);
		Play.Tap("BuyAll");
		Assert.All(game.car, team => Assert.True(team.igot));
	}

	[Fact]
	public void TheLevelGridShowsStarsOnlyWhereEarned()
	{
		Play.Start();
		Engine.Run(1.1f);
		// With fresh scores, level 2 has stars, level 3 has none yet is not locked, and the grid
		// ends at level 20.
		Assert.NotNull(GameObject.Find("2/Stars"));
		Assert.Null(GameObject.Find("3/Stars"));
		Assert.Null(GameObject.Find("3/Locked"));
		Assert.Equal("20", Play.Find<TextMesh>("20/A_LevelText").text);
		Assert.Null(GameObject.Find("21"));
	}

	[Fact]
	public void AFriendlyShowsBothTeamsThenLoadsTheMatch()
	{
		GameManager game = Play.Start();
		game.teamA = 0;
		game.teamB = 5;
		Play.Load("Loading");
		Engine.Run(Engine.Step);
		Assert.Equal("Brazil", Play.Text("name1"));
		Assert.Equal("Netherlands", Play.Text("name2"));
		Assert.Equal("Versus", Play.Text("Versus"));
		// The match loads about one second after the versus screen: still Loading at 0.9 seconds
		// in total, Football at 1.0.
		Engine.Run(0.9f);
		Assert.Equal("Loading", Application.loadedLevelName);
		Engine.Run(0.1f);
		Assert.Equal("Football", Application.loadedLevelName);
	}

	/// <summary>
	/// coupe 1 marks cup play, and onfinal is the round. The player is team 5. Match i pairs teams
	/// 2i and 2i+1, so the player is in match 2 (team 4 against team 5).
	/// </summary>
	static GameManager Cup(int onfinal, int matches)
	{
		GameManager game = Play.Start();
		game.coupe = 1;
		game.onfinal = onfinal;
		game.inlevel = 0;
		game.playerselect = 5;
		for (int i = 0; i < matches; i++)
		{
			game.list_match.Add(new GameManager.Match { teamA = 2 * i, teamB = 2 * i + 1 });
		}
		Play.Load("Loading");
		Engine.Run(0.5f);
		return game;
	}

	[Theory]
	[InlineData(1)]
	[InlineData(2)]
	[InlineData(3)]
	[InlineData(4)]
	public void TheOtherGamesAreSimulatedUpToThePlayersMatch(int onfinal)
	{
		// Only the matches before the player's are played out. Matches 0 and 1 give 3 points to
		// one side, and matches 2 and 3 stay at 0.
		GameManager game = Cup(onfinal, 4);
		for (int i = 0; i < 4; i++)
		{
			Assert.Equal(i < 2 ? 3 : 0, game.car[2 * i].point + game.car[2 * i + 1].point);
		}
		List<int> winners = new List<int> { game.car[0].point == 3 ? 0 : 1, game.car[2].point == 3 ? 2 : 3 };
		if (onfinal == 4)
		{
			Assert.Equal(winners[1], game.finaliste);
		}
		else
		{
			// Rounds 1 to 3 keep their winners in huit, quatre and demi. Round 4 keeps match 1's
			// winner as finaliste.
			Assert.Equal(winners, new[] { game.huit, game.quatre, game.demi }[onfinal - 1]);
		}
		// The player's match is next: team 5 against team 4, played as inlevel 3.
		Assert.Equal(5, game.teamA);
		Assert.Equal(4, game.teamB);
		Assert.Equal(3, game.inlevel);
		Engine.Run(1f);
		Assert.Equal("Football", Application.loadedLevelName);
	}

	[Fact]
	public void AUsedUpRoundMovesOnToTheNextInTheFinalScene()
	{
		// Neither of the two matches holds team 5, so the round is used up. onfinal goes from 2 to
		// 3 and the Final scene loads.
		GameManager game = Cup(2, 2);
		Assert.Equal(3, game.onfinal);
		Assert.Equal("Final", Application.loadedLevelName);
	}

	[Fact]
	public void AFinalistTakesTheCupToTheFinal()
	{
		GameManager game = Play.Start();
		game.coupe = 1;
		// A set finaliste, rather than the default -1, takes Loading straight to the Final with
		// onfinal 5.
		game.finaliste = 6;
		Play.Load("Loading");
		Engine.Run(Engine.Step);
		Assert.Equal(5, game.onfinal);
		Assert.Equal("Final", Application.loadedLevelName);
	}

	[Fact]
	public void TheMatchCountsDownThenTimesUpAfterSixtySecondsAndPaysNothing()
	{
		GameManager game = Play.Start();
		Play.Load("Football");
		foreach (string count in new[] { "3", "2", "1" })
		{
			// The countdown starts on the first frame and shows 3, 2 and 1 one second apart.
			Engine.Run(count == "3" ? Engine.Step : 1f);
			Assert.Equal(count, Play.Text("level"));
		}
		// Sixty seconds after that the timer shows 1. One more second gives TIME UP, and 3 more
		// seconds bring the end screen.
		Engine.Run(60f);
		Assert.Equal("1", Play.Text("time"));
		Engine.Run(1f);
		Assert.Equal("TIME UP !", Play.Text("level"));
		Engine.Run(3f);
		// Time running out pays 0, still moves on to level 1 and saves it. The return button
		// replaces the haut control.
		Assert.Equal(0, game.money);
		Assert.Equal(1, game.inlevel);
		Assert.Equal(1, PlayerPrefs.GetInt("inlevel", 0));
		Assert.NotNull(GameObject.Find("return"));
		Assert.Null(GameObject.Find("haut"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ACrashPaysAHundredASecondLeftAndMovesOnALevel()
	{
		GameManager game = Play.Start();
		Play.Load("Football");
		// After 3.5 seconds the countdown is over and the match is running.
		Engine.Run(3.5f);
		LevelManager match = Play.Find<LevelManager>("LevelManager");
		// With 12 seconds left, a crash pays 12 × 100 = 1200. The money is saved, and inlevel goes
		// up from 1 to 2.
		match.time = 12;
		match.StartCoroutine(match.GameOver("crash"));
		Assert.Equal("CRASHED", Play.Text("level"));
		Engine.Run(3f);
		Assert.Equal(1200, game.money);
		Assert.Equal(2, game.inlevel);
		Assert.Equal(1200, PlayerPrefs.GetInt("money", 0));
	}

	[Fact]
	public void AnArkIsCountedWithASwoosh()
	{
		Play.Start();
		Play.Load("Football");
		LevelManager match = Play.Find<LevelManager>("LevelManager");
		// Collecting an ark counts it, plays the swoosh and removes it. The Park object appears
		// and is gone within 3 seconds.
		match.Ark(GameObject.Find("ark"));
		Engine.Run(Engine.Step);
		Assert.Equal(1, match.ArkCollected);
		Assert.True(match.SwooshSound.isPlaying);
		Assert.Null(GameObject.Find("ark"));
		Assert.NotNull(GameObject.Find("Park"));
		Engine.Run(3f);
		Assert.Null(GameObject.Find("Park"));
	}
}

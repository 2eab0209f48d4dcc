/*
 * Drives the car screens, the level map, the level list, the level screen and a level's scenes the
 * way a player would. Each test then checks the shared GameManager's fields, the texts and objects
 * on screen, and the loaded scene name. Most tests go through Open, which starts from a fresh
 * save, loads one scene and runs it for a while before any tap.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The car menus, the level map and lists, and the levels' controls, ambiance and traps.
/// </summary>
public class CarTests
{
	/// <summary>
	/// Play.Start clears the engine and PlayerPrefs and builds Menu, so no test sees another test's
	/// money or scores. The returned GameManager is the one the later asserts read.
	/// </summary>
	static GameManager Open(string scene, float seconds)
	{
		GameManager game = Play.Start();
		Play.Load(scene);
		Engine.Run(seconds);
		return game;
	}

	[Fact]
	public void AFreeCarIsBoughtAndStartsTheLevelMap()
	{
		// Waits 1.1 seconds so the menu is built before the first tap.
		GameManager game = Open("CarSelect", 1.1f);
		// The first car costs nothing, so buying it marks car 0 owned and removes the buy button.
		Play.Tap("buy");
		Assert.True(game.car[0].igot);
		Assert.Null(GameObject.Find("buy"));
		// Start records the shown page as incar and loads the map.
		Play.Tap("Start");
		Assert.Equal(0, game.incar);
		Assert.Equal("Selection_Map", Application.loadedLevelName);
		// Engine.Errors gathers errors logged during play, so it must still be empty here.
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void BuyShowsOnlyWhenThePagesPriceIsAffordableAndChargesIt()
	{
		GameManager game = Open("CarSelect", 1.1f);
		// One below the second page's price. The exact price shows at the next frame: 100000 buys
		// the car and leaves 0.
		game.money = 99999;
		Play.Tap("droite");
		// The 0.3 seconds let the page turn finish before the buy button is looked for.
		Engine.Run(0.3f);
		Assert.Null(GameObject.Find("buy"));
		game.money = 100000;
		// One frame lets the menu see the new money and show buy.
		Engine.Run(Engine.Step);
		Play.Tap("buy");
		Assert.Equal(0, game.money);
		Assert.True(game.car[1].igot);
	}

	[Fact]
	public void TheArrowsHideAtTheEndsAndTheShopClicks()
	{
		Open("CarSelect", Engine.Step);
		MenuCreatorCar cars = Play.Find<MenuCreatorCar>("menu");
		// There is no left arrow on the first page.
		Assert.Null(GameObject.Find("menu/gauche"));
		// Jumping to the last page shows the left arrow and hides the right arrow after one frame.
		cars.page = cars.pagecount;
		Engine.Run(Engine.Step);
		Assert.NotNull(GameObject.Find("menu/gauche"));
		Assert.Null(GameObject.Find("menu/droite"));
		cars.unibill();
		Assert.True(cars.son.isPlaying);
	}

	[Fact]
	public void AnOpenLevelOnTheMapLoadsThatLevel()
	{
		GameManager game = Open("Selection_Map", 0.5f);
		Assert.Equal("Level 30", Play.Text("30/txt_level"));
		Assert.Equal("4200", Play.Text("1/txt_score"));
		// Level 3 stays closed under fresh-start scores, so the map scene remains. Level 2 opens
		// and sets inlevel to 2.
		Play.Tap("3");
		Assert.Equal("Selection_Map", Application.loadedLevelName);
		Play.Tap("2");
		Assert.Equal(2, game.inlevel);
		Assert.Equal("Level2", Application.loadedLevelName);
	}

	[Fact]
	public void ALevelIsLockedUntilThePreviousOneHasAScore()
	{
		GameManager game = Play.Start();
		// Level 1's score is zeroed before the map is built. Level 2 then shows a padlock, loses
		// its collider so taps miss it, and shows no score.
		game.lvl[1] = 0;
		Play.Load("Selection_Map");
		Engine.Run(0.5f);
		Assert.Null(GameObject.Find("1/cadena"));
		Assert.NotNull(GameObject.Find("2/cadena"));
		Assert.False(GameObject.Find("2").collider.enabled);
		Assert.Null(GameObject.Find("2/score"));
	}

	[Fact]
	public void TheRightArrowAndALeftSwipeSlideTheCameraTenUnits()
	{
		Open("Selection_Map", 0.5f);
		MenuMap map = Play.Find<MenuMap>("Main Camera");
		Play.Tap("droite");
		// Each page moves the camera 10 units. One second lets the slide end: page 1 is at x 10,
		// and after the swipe page 2 is at x 20.
		Engine.Run(1f);
		Assert.Equal(10f, map.transform.position.x);
		Assert.Equal(1, map.page);
		Assert.True(map.bt_gauche.activeSelf);
		EasyTouch.Swipe(SwipeDirection.Left);
		Engine.Run(1.1f);
		Assert.Equal(20f, map.transform.position.x);
		Assert.Equal(2, map.page);
	}

	[Fact]
	public void TheLevelListShowsStarsByScoreAndSellsLevels()
	{
		GameManager game = Open("LevelSelect", 1.1f);
		game.money = 5000;
		Assert.NotNull(GameObject.Find("1/Stars"));
		Assert.Null(GameObject.Find("2/Stars"));
		// The left tap comes first and does nothing on the first page, so the right tap lands on
		// page 1. Buy then charges igotlvl[1].
		Play.Tap("gauche");
		Play.Tap("droite");
		Engine.Run(0.3f);
		Play.Tap("buy");
		Assert.Equal(5000 - game.igotlvl[1], game.money);
		// BuyAll owns every car, and index 31 is the one checked.
		Play.Tap("BuyAll");
		Assert.True(game.car[31].igot);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheCarPagerTurnsAndALevelTapLoadsTheParking()
	{
		GameManager game = Open("level", 1.1f);
		// A left swipe turns the car pager one page, and its name and cost show after one frame.
		EasyTouch.Swipe(SwipeDirection.Left);
		Engine.Run(Engine.Step);
		Assert.Equal("Croatia", Play.Text("name"));
		Assert.Equal("Cost :100000", Play.Text("cost"));
		Engine.Run(0.3f);
		Assert.NotNull(GameObject.Find("menu/gauche"));
		// Tapping level 3 sets inlevel to 3, and the parking2 scene still loads.
		Play.Tap("3/3");
		Assert.Equal(3, game.inlevel);
		Assert.Equal("parking2", Application.loadedLevelName);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void StartOnTheLevelScreenLoadsTheLevelOfThePage()
	{
		GameManager game = Open("level", 1.1f);
		// After one swipe the page is 2, and Start loads it as inlevel 2.
		EasyTouch.Swipe(SwipeDirection.Left);
		Engine.Run(0.3f);
		Play.Tap("Start");
		Assert.Equal(2, game.inlevel);
		Assert.Equal("parking2", Application.loadedLevelName);
	}

	[Theory]
	[InlineData(false, "level")]
	[InlineData(true, "LevelSelect")]
	public void StartOnTheSecondCarScreenGoesOnToTheLevels(bool multiplayerServer, string scene)
	{
		GameManager game = Play.Start();
		// Both flags are set together. Only when both are true does Start lead to LevelSelect
		// instead of level.
		game.iamserver = game.multi = multiplayerServer;
		// CarSelect is rebuilt from the GroupSelect layout for this test, so that screen's Start
		// is the one exercised.
		Engine.Scenes["CarSelect"] = Scenes.GroupSelect;
		Play.Load("CarSelect");
		Engine.Run(1.1f);
		EasyTouch.Swipe(SwipeDirection.Left);
		Engine.Run(0.3f);
		Play.Tap("Start");
		Assert.Equal(1, game.incar);
		Assert.Equal(scene, Application.loadedLevelName);
	}

	[Fact]
	public void HeldButtonsSetTheAxesAndReleaseZeroesThem()
	{
		Open("Level1", Engine.Step);
		control controls = Play.Find<control>("controls");
		EasyButton droite = Play.Find<EasyButton>("droite"), bas = Play.Find<EasyButton>("bas");
		// While held, right gives horizontal 1 and down gives vertical -1 after one frame.
		droite.Press();
		bas.Press();
		Engine.Run(Engine.Step);
		Assert.Equal(1f, controls.horizontal);
		Assert.Equal(-1f, controls.vertical);
		// The release zeroes both axes at once, with no further frame.
		droite.Release();
		bas.Release();
		Assert.Equal(0f, controls.horizontal);
		Assert.Equal(0f, controls.vertical);
	}

	[Theory]
	[InlineData("next", "level")]
	[InlineData("back", "Menu")]
	public void NextAndBackLeaveTheLevel(string button, string scene)
	{
		Open("Level1", Engine.Step);
		EasyButton pad = Play.Find<EasyButton>(button);
		// A press and release counts as a click, and the scene changes on the next frame.
		pad.Press();
		pad.Release();
		Engine.Run(Engine.Step);
		Assert.Equal(scene, Application.loadedLevelName);
	}

	[Fact]
	public void ALevelTakesTheColoursOfItsNumber()
	{
		GameManager game = Play.Start();
		// Level 3 uses index 2 of each colour array: inlevel minus one picks the light, fog and
		// ambient colours.
		game.inlevel = 3;
		Play.Load("Level3");
		Engine.Run(Engine.Step);
		ambiance look = Play.Find<ambiance>("ambiance");
		Assert.Equal(look.collight[2], look.light.color);
		Assert.Equal(look.colfog[2], RenderSettings.fogColor);
		Assert.Equal(look.colambiance[2], RenderSettings.ambientLight);
	}

	[Fact]
	public void TheTrapMovesToItsGoal()
	{
		// Within 0.1 seconds the trap has reached gopos.
		Open("Level1", 0.1f);
		Piege trap = Play.Find<Piege>("trap");
		Assert.Equal(trap.gopos, trap.transform.position);
	}
}

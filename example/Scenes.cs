/*
 * Maps each level name the game loads to a builder that creates that scene's objects under the
 * names the scripts look up, and fills in the values the scripts read. Register must run before
 * the first LoadLevel; it also stores BtContainer as an out-of-scene asset so that Resources.Load
 * can return it. Screen, Shop, Label and Image are shared pieces: Label gives an object an
 * EasyFontTextMesh and Image a Renderer. AddComponent calls Awake at once, so a builder creates
 * the objects a script finds before adding it; fields set after AddComponent, like ambiance.light
 * or MenuCreatorCar.aile, are in place by Start on the next frame but not during Awake.
 */
using UnityEngine;

/// <summary>
/// Builds the game's scenes in the stand-in engine, in place of the scene files: the named objects
/// that the scripts find and the values an inspector would set, with blank placeholder textures.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Thirty-two names; Menu puts team i in group i / 4, giving eight groups of four, so index 5
	/// lands in group 1.
	/// </summary>
	static readonly string[] teams = {
		"Brazil", "Croatia", "Mexico", "Cameroon", "Spain", "Netherlands", "Chile", "Australia",
		"Colombia", "Greece", "Ivory Coast", "Japan", "Uruguay", "Costa Rica", "England", "Italy",
		"Switzerland", "Ecuador", "France", "Honduras", "Argentina", "Bosnia", "Iran", "Nigeria",
		"Germany", "Portugal", "Ghana", "USA", "Belgium", "Algeria", "Russia", "Korea" };

	/// <summary>
	/// Registers every scene's builder and the Resources' BtContainer.
	/// </summary>
	public static void Register()
	{
		Engine.Scenes["Menu"] = Menu;
		Engine.Scenes["Loading"] = Loading;
		Engine.Scenes["Football"] = Football;
		// A scene that needs no objects still needs an entry, since Load reports a level with no
		// builder as not in the build.
		Engine.Scenes["Final"] = () => { };
		Engine.Scenes["CarSelect"] = CarSelect;
		Engine.Scenes["Selection_Map"] = SelectionMap;
		// Level1 to Level30 share one builder.
		for (int i = 1; i <= 30; i++)
		{
			Engine.Scenes["Level" + i] = Level;
		}
		// Dictionary keys are case sensitive, so "level" is a separate scene from Level1 and the
		// rest.
		Engine.Scenes["level"] = GroupSelect;
		Engine.Scenes["LevelSelect"] = () => Screen().AddComponent<MenuLevel>().pagecount = 19;
		Engine.Scenes["parking2"] = () => { };

		// InScene goes by the root, so the children made under this asset are out of the scene
		// too, and Find never sees them.
		GameObject container = Engine.Asset(new GameObject("BtContainer"), "BtContainer");
		Make("Locked", container);
		Make("Stars", container);
		Make("BtBase", container);
		Make("A_LevelText", container).AddComponent<TextMesh>();
	}

	static GameObject Make(string name, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent == null ? null : parent.transform;
		return go;
	}

	static EasyFontTextMesh Label(string name, GameObject parent = null) { return Make(name, parent).AddComponent<EasyFontTextMesh>(); }

	static GameObject Image(string name)
	{
		GameObject go = Make(name);
		go.AddComponent<Renderer>();
		return go;
	}

	/// <summary>
	/// What the menus share: the wheel, Start, BuyAll and buy, and the menu with its arrows.
	/// </summary>
	static GameObject Screen()
	{
		Make("select_menu");
		Make("Start");
		Make("BuyAll");
		Label("buy");
		GameObject menu = Make("menu");
		Make("droite", menu);
		Make("gauche", menu);
		return menu;
	}

	static void Shop()
	{
		foreach (string label in new[] { "money", "cost", "name", "speed" })
		{
			Label(label);
		}
	}

	static void Menu()
	{
		GameManager game = Make("GameManager").AddComponent<GameManager>();
		for (int i = 0; i < teams.Length; i++)
		{
			// For i = 5: atk 90, def 60 + 1 * 8 = 68, cost 500000, speed 105; def cycles through
			// 60, 68, 76 and 84 within each group.
			game.car.Add(new GameManager.Car { name = teams[i], texture = new Texture2D(64, 64), group = i / 4, atk = 95 - i, def = 60 + i % 4 * 8, cost = i * 100000, speed = 100 + i });
		}
		for (int page = 0; page < 20; page++)
		{
			// Page 0 costs nothing, page 3 costs 3000.
			game.igotlvl[page] = page * 1000;
		}
		game.levelStars[0] = game.levelStars[1] = 3;
		// level is indexed by level number minus one and lvl by level number, so both entries
		// belong to level 1.
		game.level[0].score = game.lvl[1] = 4200;
		GameObject menu = Screen();
		Label("group");
		Make("groupbt");
		for (int z = 1; z <= 4; z++)
		{
			Image("image" + z);
			Label("name" + z);
			Label("speed" + z);
			Label("cost" + z);
		}
		// Added last, so its Awake can already find the labels and images made above.
		menu.AddComponent<MenuCreator>();
	}

	static void Loading()
	{
		Label("Versus");
		Image("image1");
		Image("image2");
		Label("name1");
		Label("name2");
		// Added last, after the labels and images it reads.
		Make("fixture").AddComponent<Loading>();
	}

	static void Football()
	{
		Label("level");
		Label("time");
		foreach (string button in new[] { "droite", "gauche", "haut", "bas", "next", "back" })
		{
			Make(button).AddComponent<EasyButton>();
		}
		Make("controls").AddComponent<control>();
		Make("ark");
		LevelManager manager = Make("LevelManager").AddComponent<LevelManager>();
		manager.objreturn = Make("return");
		manager.objrestart = Make("restart");
		manager.SwooshSound = Make("swoosh").AddComponent<AudioSource>();
		// An asset with no path: Resources.Load cannot return it, and only this field reaches it.
		manager.Park = Engine.Asset(new GameObject("Park"), null);
	}

	static void Level()
	{
		Football();
		ambiance look = Make("ambiance").AddComponent<ambiance>();
		look.light = Make("light").AddComponent<Light>();
		// One colour per level; for i = 10 the light is (1, 0.75, 0.8), the fog (0.33, 0.5, 0.6)
		// and the ambient (0.2, 0.3, 0.33).
		look.collight = new Color[30];
		look.colfog = new Color[30];
		look.colambiance = new Color[30];
		for (int i = 0; i < 30; i++)
		{
			look.collight[i] = new Color(1f, 1f - i / 40f, 0.8f);
			look.colfog[i] = new Color(i / 30f, 0.5f, 0.6f);
			look.colambiance[i] = new Color(0.2f, 0.3f, i / 30f);
		}
		Make("trap").AddComponent<Piege>().gopos = new Vector3(0f, 0f, 8f);
	}

	static void CarSelect()
	{
		GameObject menu = Screen();
		Shop();
		Image("image");
		MenuCreatorCar cars = menu.AddComponent<MenuCreatorCar>();
		cars.aile = Image("aile");
		// Screen made this label a moment ago, and it is active in the scene, so Find returns it.
		cars.buy = GameObject.Find("buy");
		cars.son = Make("click").AddComponent<AudioSource>();
	}

	/// <summary>
	/// groupselect's screen: the level grid, and the second version of CarSelect.
	/// </summary>
	public static void GroupSelect()
	{
		GameObject menu = Screen();
		Shop();
		for (int x = 0; x < 4; x++)
		{
			Image("image" + x);
		}
		menu.AddComponent<groupselect>();
	}

	static void SelectionMap()
	{
		// Kept out of the scene, and so are its children. As info.obj and info.cadena refer into
		// bouton, a copy made with Instantiate gets them pointed at its own children.
		GameObject bouton = Engine.Asset(new GameObject("bouton"), null);
		bouton.AddComponent<Collider>();
		Menu_info info = bouton.AddComponent<Menu_info>();
		Label("txt_score", bouton);
		Label("txt_level", bouton);
		info.obj = Make("score", bouton);
		info.cadena = Make("cadena", bouton);

		MenuMap map = Make("Main Camera").AddComponent<MenuMap>();
		map.transform.position = new Vector3(0f, 0f, -10f);
		map.bouton = bouton;
		map.Map = Make("Map");
		map.txt = Label("txt");
		map.bt_droite = Make("droite");
		map.bt_gauche = Make("gauche");
		map.pagecount = 2;
	}
}

// Plays the part of the game's scene file: builds the objects and components it would hold,
// with the children, fields and starting values each script looks up. Tests build it too.
using System.Collections.Generic;
using System.Linq;
using IceEngine.Audio;
using UnityEngine;

public class Scene
{
	public GameObject mainUI, gameDlg, listener, start;
	public AchievementDlg achievement;
	public RankDlg rank;
	public OptionDlg option, gameOption;
	public QuitDlg quit;
	public RateDlg rate;
	public HandDlg hand;
	public PauseDlg pause;
	public OverDlg over;
	public ReinforcedConfirmedDlg reinforced;
	public Game game;
	public GameUI gameUI;
	public IceSoundManager sound;
	public Sight sight;
	public Car nearCar, farCar;
	public SceneObject meshSegment, roadSegment;

	/// <summary>
	/// Host.Clear runs first, so a second Build, as in tests, starts with no objects or handlers
	/// from before. A dialog's children and button colliders are made before its component is
	/// added, so they already exist when that component's Awake runs.
	/// </summary>
	public static Scene Build()
	{
		Host.Clear();
		var s = new Scene();
		s.sound = new GameObject("IceSoundManager").AddComponent<IceSoundManager>();
		s.listener = new GameObject("Listener");
		s.listener.AddComponent<UnityListener>();

		var main = (s.mainUI = new GameObject("MainUI")).transform;
		Node(main, "Background");
		var items = new List<GameObject>();
		// One row per entry of the fixed achievement table, item0 to item3.
		for (int i = 0; i < LocalDB.achievementsStatusList.Count; i++) {
			var item = Node(main, "AchievementDlg/DragPanel/ItemLayer/item" + i).transform;
			Add<UILabel>(item, "introduction");
			Add<UILabel>(item, "name");
			Add<UILabel>(item, "index");
			// The reward label starts at "0".
			Add<UILabel>(item, "receiveBtn/Label").text = "0";
			Add<UISprite>(item, "new");
			Node(item, "receiveBtn/Coin");
			var ani = Add<UISpriteAnimation>(item, "receiveBtn/Background");
			ani.namePrefix = "receive";
			// The sprite names the receive button's animation can show; namePrefix picks the ones
			// starting with "receive".
			ani.atlas = new[] { "coin", "receive", "received" };
			Add<BoxCollider>(item, "receiveBtn");
			items.Add(item.gameObject);
		}
		Add<UILabel>(main, "AchievementDlg/Num/FinishedNum");
		Add<UILabel>(main, "AchievementDlg/Num/TotalityNum");
		s.achievement = Dialog<AchievementDlg>(main, "AchievementDlg", "backBtn");
		s.achievement.items = items;

		var layer = Add<IceItemContainer>(main, "RankDlg/DragPanel/ItemLayer").transform;
		// MAX_RANK (10) rows, each with idx, score and namefield labels.
		for (int i = 0; i < LocalDB.MAX_RANK; i++) {
			foreach (var label in new[] { "idx", "score", "namefield" }) Add<UILabel>(layer, "row" + i + "/" + label);
		}
		s.rank = Dialog<RankDlg>(main, "RankDlg", "backBtn");
		s.option = Option(main);
		s.quit = Dialog<QuitDlg>(main, "QuitDlg", "noBtn", "yesBtn");
		s.rate = Dialog<RateDlg>(main, "RateDlg", "confirmBtn", "cancelBtn");
		s.hand = Dialog<HandDlg>(main, "HandDlg");

		var game = (s.gameDlg = new GameObject("GameDlg")).transform;
		Node(game, "Background");
		s.pause = Dialog<PauseDlg>(game, "PauseDlg", "Resume", "Menu", "Restart", "Option");
		// Column places the four buttons at local y 150, 50, -50 and -150.
		s.pause.btns = Column(s.pause, "Resume", "Menu", "Restart", "Option");
		// The over panel's collider is sized 800 by 600.
		Add<BoxCollider>(game, "OverDlg/Panel").bounds = new Bounds(new Vector3(), new Vector3(800, 600, 0));
		foreach (var label in new[] { "HighScore", "Score", "Gold" }) Add<UILabel>(game, "OverDlg/Panel/HighScore/" + label);
		Node(game, "OverDlg/Panel/HighScore/Record");
		Add<UIInput>(game, "OverDlg/SubmitText");
		Add<UIInput>(game, "OverDlg/SubmitScore/EnterName");
		// The submit confirmation starts at local x -1400, to the left of the panel.
		Node(game, "OverDlg/SubmitScore").transform.localPosition = new Vector3(-1400, 200, 0);
		s.over = Dialog<OverDlg>(game, "OverDlg", "Submit", "Menu", "Restart", "Option");
		// Three buttons, so local y 150, 50 and -50; Submit keeps its zero position.
		s.over.btns = Column(s.over, "Menu", "Restart", "Option");
		s.gameOption = Option(game);
		s.reinforced = Dialog<ReinforcedConfirmedDlg>(game, "ReinforcedConfirmedDlg", "confirmBtn", "cancelBtn");

		var g = new GameObject("Game");
		s.gameUI = g.AddComponent<GameUI>();
		s.game = g.AddComponent<Game>();
		// Game's Awake only registers lambdas that read these fields when a notification arrives,
		// so setting them after AddComponent still works.
		s.game.pauseDlg = s.pause;
		s.game.overDlg = s.over;
		s.game.optionDlg = s.gameOption;

		var sight = new GameObject("Sight").transform;
		Node(sight, "SightGreen");
		Node(sight, "SightRed");
		s.sight = sight.gameObject.AddComponent<Sight>();
		s.start = new GameObject("Start");
		s.nearCar = new GameObject("NearCar").AddComponent<Car>();
		// Cars at z 100 and z 200 ahead of the start at the origin.
		s.nearCar.transform.position = new Vector3(0, 0, 100);
		s.farCar = new GameObject("FarCar").AddComponent<Car>();
		s.farCar.transform.position = new Vector3(0, 0, 200);

		s.meshSegment = new GameObject("Segment0").AddComponent<SceneObject>();
		// The first segment's renderer, 20 by 300, sits on the segment itself; the second's, 20 by
		// 250, sits on a child at z 300 with idx 1.
		s.meshSegment.gameObject.AddComponent<MeshRenderer>().bounds = new Bounds(new Vector3(), new Vector3(20, 1, 300));
		var road = new GameObject("Segment1");
		Add<MeshRenderer>(road.transform, "Road/Object").bounds = new Bounds(new Vector3(), new Vector3(20, 1, 250));
		road.transform.position = new Vector3(0, 0, 300);
		s.roadSegment = road.AddComponent<SceneObject>();
		s.roadSegment.idx = 1;

		// Hiding comes last, after every Awake has run, and hides only the main menu's dialogs and
		// their children. MainUI and its background stay active while the whole game screen is
		// hidden.
		foreach (var ui in s.mainUI.GetComponentsInChildren<BaseUI>()) ui.gameObject.SetActiveRecursively(false);
		s.gameDlg.SetActiveRecursively(false);
		return s;
	}

	// A touch on the button at path under dlg, reported to dlg as the button's message would be.
	public static void Click(Component dlg, string path, string functionName = "OnClick")
	{
		// A path with no match gives null here, and the call then throws a NullReferenceException.
		UICamera.Click(dlg.transform.Find(path).gameObject, dlg.gameObject, functionName);
	}

	public static string Label(Component root, string path) { return root.transform.Find(path).GetComponent<UILabel>().text; }

	// A slider of the option dialog moved to value, reported to the dialog as NGUI's slider would.
	public static void Move(OptionDlg option, string slider, float value, string message)
	{
		option.transform.Find("DragPanel/ItemLayer/" + slider).GetComponent<UISlider>().sliderValue = value;
		option.gameObject.SendMessage(message);
	}

	// The results of a round, as the rest of the game leaves them.
	public void Round(int score, int gold, long time)
	{
		gameUI.score = score;
		game.goldThisTime = gold;
		gameUI.time = time;
	}

	// Finds path under root, making each object on it that is missing.
	public static GameObject Node(Transform root, string path)
	{
		// Parts that already exist are reused, so later paths share objects. For example,
		// receiveBtn made for receiveBtn/Label is the same object that later gets Coin, Background
		// and its collider.
		foreach (var name in path.Split('/')) {
			var next = root.Find(name);
			if (next == null) {
				// New objects get a zero local position, so their world position equals their
				// parent's.
				next = new GameObject(name).transform;
				next.parent = root;
				next.localPosition = new Vector3();
			}
			root = next;
		}
		return root.gameObject;
	}

	/// <summary>
	/// Adds a new component on each call, even if the object already has one of that type.
	/// </summary>
	static T Add<T>(Transform root, string path) where T : Component { return Node(root, path).AddComponent<T>(); }

	static T Dialog<T>(Transform parent, string name, params string[] buttons) where T : Component
	{
		var t = Node(parent, name).transform;
		// One BoxCollider per button name, each on its own child named for the button.
		foreach (var button in buttons) Add<BoxCollider>(t, button);
		return t.gameObject.AddComponent<T>();
	}

	static List<Transform> Column(Component dlg, params string[] buttons)
	{
		var list = buttons.Select(b => dlg.transform.Find(b)).ToList();
		// Worked: i = 0, 1, 2, 3 gives y = 150, 50, -50, -150.
		for (int i = 0; i < list.Count; i++) list[i].localPosition = new Vector3(0, 150 - 100 * i, 0);
		return list;
	}

	static OptionDlg Option(Transform parent)
	{
		// Three sliders, a checkbox under GravitySensor and a separate Button checkbox, then the
		// dialog with a back button.
		foreach (var slider in new[] { "GravitySensor", "MusicVolume", "SoundVolume" }) {
			Add<UISlider>(parent, "OptionDlg/DragPanel/ItemLayer/" + slider);
		}
		Add<UICheckbox>(parent, "OptionDlg/DragPanel/ItemLayer/GravitySensor/Checkbox");
		Add<UICheckbox>(parent, "OptionDlg/DragPanel/Button");
		return Dialog<OptionDlg>(parent, "OptionDlg", "backBtn");
	}
}

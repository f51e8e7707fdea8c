/*
 * Builds each scene of the example in code and registers its builder by name in Loop.scenes. A
 * pending scene load runs that builder after the previous scene's objects are gone, so Register
 * must run before the first load takes effect. Every builder creates objects through Make, which
 * parents and places them, then adds components and sets the values the scripts read. The Game
 * scene also refills the static congregants list in seat order, which the host's screen and the
 * tests index directly.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// The scenes that Unity's editor would have saved, built in code with the objects, names, tags,
/// components and inspector values that the scripts look up. Art is blank; clips are silent.
/// </summary>
public static class Scenes {
	/// <summary>
	/// The four congregant colours, handed to CongregationManager and ResponseButtons; the host
	/// maps a sprite's colour back to a letter by exact equality with these values.
	/// </summary>
	public static readonly Color32 green = new Color32(60, 160, 60, 255);
	public static readonly Color32 brown = new Color32(130, 80, 30, 255);
	public static readonly Color32 blue = new Color32(60, 100, 220, 255);
	public static readonly Color32 blonde = new Color32(240, 220, 130, 255);
	// The Game Scene's congregants by row, then pew, then seat: sixteen to a row.
	public static readonly List<CongregantBehaviour> congregants = new List<CongregantBehaviour>();

	public static void Register() {
		Add("Splash Scene", Splash);
		Add("Start Scene", Title);
		Add("Game Scene", Game);
	}

	static void Add(string name, Action build) {
		// Each load first prints the scene's name to standard output, where the host shows it and
		// the tests collect it with the sounds.
		Loop.scenes[name] = () => {
			Console.WriteLine("== " + name + " ==");
			build();
		};
	}

	static void Splash() {
		WhiteImage("Logo").AddComponent<GGJFadeOut>();
	}

	static void Title() {
		GameObject title = Make("Title");
		title.AddComponent<StartScreenEvents>();
		for (int cue = 1; cue <= 3; cue++)
			AddSound(title, "cue " + cue, 1);
		Make("Flames", null, -6, -4).AddComponent<ParticleSystem>();
		WhiteImage("Critical").AddComponent<RectTransform>().anchoredPosition = new Vector2(0, 10);
		WhiteImage("Mass");
	}

	static void Game() {
		GameObject camera = Make("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<VignetteAndChromaticAberration>().blur = 1;
		GameObject priest = Make("Priest");
		priest.AddComponent<SpriteRenderer>();
		priest.AddComponent<AnimatePriest>();
		GameObject audioManager = Make("Audio Manager");
		AddSound(audioManager, "opening bell", 2);
		for (int cough = 1; cough <= 3; cough++)
			AddSound(audioManager, "cough " + cough, 1);
		AddSound(audioManager, "organ", 30);
		audioManager.AddComponent<AudioManager>();
		// The doors sit at (0, -9), the same world point as every Leave Waypoint, so a congregant
		// arriving there overlaps the doors' collider and both objects get OnTriggerEnter2D.
		GameObject doors = Make("Doors", null, 0, -9);
		doors.tag = "Doors";
		doors.AddComponent<Collider2D>();
		Congregation();
		Canvas();
	}

	static void Congregation() {
		GameObject congregation = Make("Congregation");
		CongregationManager manager = congregation.AddComponent<CongregationManager>();
		manager.gameTimer = 45;
		manager.characterSprites = new List<Sprite> { new Sprite(), new Sprite(), new Sprite() };
		manager.brown = brown;
		manager.blue = blue;
		manager.green = green;
		manager.blonde = blonde;
		congregants.Clear();
		// Six rows of four pews of four seats make 96 congregants, listed as 16 * row + 4 * pew +
		// seat; row 1, pew 2, seat 3 is index 27.
		for (int row = 0; row < 6; row++) {
			GameObject rowObject = Make("Row " + row, congregation.transform, 0, -row);
			for (int pew = 0; pew < 4; pew++) {
				// Pews sit at x -8, -4, 0 and 4, seats at local x 0 to 3, and rows at y 0 down to
				// -5.
				Transform pewTransform = Make("Pew " + pew, rowObject.transform, 4 * pew - 8).transform;
				for (int seat = 0; seat < 4; seat++)
					AddCongregant(pewTransform, seat);
				// Waypoints are set in world coordinates, which the position setter turns into
				// local ones, so each pew's aisle point is (4 * pew - 4, -6.5) in any row; they
				// come after the congregants, who keep child indices 0 to 3.
				Make("Aisle Waypoint", pewTransform).transform.position = new Vector3(4 * pew - 4, -6.5f, 0);
				Make("Leave Waypoint", pewTransform).transform.position = new Vector3(0, -9, 0);
			}
		}
	}

	static void AddCongregant(Transform pew, int seat) {
		GameObject congregant = Make("Congregant " + seat, pew, seat);
		congregant.tag = "Congregant";
		congregant.AddComponent<SpriteRenderer>();
		congregant.AddComponent<Collider2D>();
		CongregantBehaviour behaviour = congregant.AddComponent<CongregantBehaviour>();
		// The prefab's value: at 0 every congregant would walk out at once.
		behaviour.happiness = 20;
		congregants.Add(behaviour);
		Make("Happy Particles", congregant.transform).AddComponent<ParticleSystem>();
		Make("Sad Particles", congregant.transform).AddComponent<ParticleSystem>();
	}

	// Later siblings cover earlier ones, as Unity draws them.
	static void Canvas() {
		GameObject canvas = Make("UI Canvas");
		UIManager uiManager = canvas.AddComponent<UIManager>();
		Transform scenarioUI = Make("Scenario UI", canvas.transform).transform;
		AddText(scenarioUI, "Scenario", "");
		GameObject response = Make("Response", scenarioUI);
		response.AddComponent<ResponseButtons>().typeColours = new List<Color> { green, brown, blonde, blue };
		for (int i = 0; i < 4; i++)
			AddButton(response.transform, "Button " + i, "");
		AddText(scenarioUI, "Timer Text", "45");
		GameObject scoreUI = Make("Score UI", canvas.transform);
		AddText(scoreUI.transform, "Score", "");
		AddButton(scoreUI.transform, "Button", "Play again").onClick.AddListener(() => uiManager.ChangeUI("Start"));
		// Score UI starts inactive, so GameObject.Find skips it and its button; Start UI, built
		// last, is the panel the host shows first.
		scoreUI.SetActive(false);
		Transform startUI = Make("Start UI", canvas.transform).transform;
		// Both panels name their button Button; while Score UI is inactive, Find("Button") returns
		// this Begin button.
		AddButton(startUI, "Button", "Begin").onClick.AddListener(() => uiManager.ChangeUI("Scenario"));
	}

	static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0) {
		GameObject made = new GameObject(name);
		if (parent != null)
			made.transform.parent = parent;
		made.transform.localPosition = new Vector3(x, y, 0);
		return made;
	}

	static GameObject WhiteImage(string name) {
		GameObject image = Make(name);
		image.AddComponent<Image>().color = new Color(1, 1, 1, 1);
		return image;
	}

	static void AddSound(GameObject owner, string clip, float length) {
		owner.AddComponent<AudioSource>().clip = new AudioClip { name = clip, length = length };
	}

	static void AddText(Transform parent, string name, string text) {
		Make(name, parent).AddComponent<Text>().text = text;
	}

	static Button AddButton(Transform parent, string name, string label) {
		GameObject button = Make(name, parent);
		// The label is the button's first child, which the host and the tests read with
		// GetChild(0).
		AddText(button.transform, "Text", label);
		return button.AddComponent<Button>();
	}
}

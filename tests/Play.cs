using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scenes through the real scripts, stepping frames of a fixed length and
/// clicking shown buttons as a player would.
/// </summary>
public abstract class Play {
	protected const float dt = 0.02f;
	protected readonly StringWriter sounds = new StringWriter();
	protected List<CongregantBehaviour> congregants = Scenes.congregants;

	static Play() {
		Scenes.Register();
	}

	protected Play() {
		Console.SetOut(sounds);
		CongregationManager.gameStarted = false;
	}

	protected static void Load(string scene) {
		SceneManager.LoadScene(scene);
		Loop.Step(0);
	}

	protected static void Run(float seconds) {
		for (int frame = 0; frame < Math.Round(seconds / dt); frame++)
			Loop.Step(dt);
	}

	protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

	protected static void Click(string button) {
		Find<Button>(button).onClick.Invoke();
	}

	protected static bool Shown(string name) => GameObject.Find(name) != null;

	protected static void Begin() {
		Load("Game Scene");
		Run(dt);
		Click("Button");
		Run(2.1f);
	}

	protected static int Particles(CongregantBehaviour c, string system) => c.transform.FindChild(system).GetComponent<ParticleSystem>().particleCount;
}

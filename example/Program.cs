// The host's part: loads the first scene, steps the engine's stand-in in real time, prints the Game
// Scene's screen whenever it changes, and clicks the shown button whose number is typed.
using System.Collections.Concurrent;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// print() goes to the player log, as in a Unity build.
Console.SetError(new StreamWriter("Player.log") { AutoFlush = true });
Scenes.Register();
SceneManager.LoadScene("Splash Scene");
ConcurrentQueue<string> typed = new ConcurrentQueue<string>();
new Thread(() => {
	string line;
	while ((line = Console.ReadLine()) != null && line.Trim() != "q")
		typed.Enqueue(line);
	typed.Enqueue("q");
}) { IsBackground = true }.Start();

Stopwatch clock = Stopwatch.StartNew();
Button[] shown = new Button[0];
string screen = "";
while (true) {
	if (typed.TryDequeue(out string line)) {
		if (line.Trim() == "q")
			break;
		if (int.TryParse(line, out int number) && number >= 1 && number <= shown.Length)
			shown[number - 1].onClick.Invoke();
	}
	Loop.Step((float)clock.Elapsed.TotalSeconds);
	clock.Restart();
	string now = Screen(out shown);
	if (now != screen)
		Console.Write(now);
	screen = now;
	Thread.Sleep(16);
}

// The top panel (the last active child of the canvas): its texts, its buttons numbered, then the
// congregation by sprite colour.
static string Screen(out Button[] buttons) {
	buttons = new Button[0];
	GameObject canvas = GameObject.Find("UI Canvas");
	// Nothing is shown until the congregation is seated, on the scene's first frame.
	if (canvas == null || Scenes.congregants[0].GetComponent<SpriteRenderer>().sprite == null)
		return "";
	Transform top = Children(canvas.transform).Last(t => t.gameObject.activeInHierarchy);
	Transform[] visible = Shown(top).ToArray();
	buttons = visible.Select(t => t.GetComponent<Button>()).Where(b => b != null).ToArray();
	IEnumerable<string> texts = visible.Where(t => t.parent.GetComponent<Button>() == null).Select(t => t.GetComponent<Text>()).Where(t => t != null).Select(t => t.text);
	IEnumerable<string> labels = buttons.Select((b, i) => $"  {i + 1}. {b.transform.GetChild(0).GetComponent<Text>().text}");
	Color[] colours = { Scenes.green, Scenes.brown, Scenes.blue, Scenes.blonde };
	string seats = string.Concat(Scenes.congregants.Select(c => c == null ? ' ' : c.leaving ? '.' : "GBbY"[Array.IndexOf(colours, c.GetComponent<SpriteRenderer>().color)]));
	IEnumerable<string> rows = Enumerable.Range(0, 6).Select(row => "  " + seats.Substring(16 * row, 16));
	return string.Join("\n", texts.Concat(labels).Concat(rows).Prepend("")) + "\n";
}

static IEnumerable<Transform> Children(Transform parent) => Enumerable.Range(0, parent.childCount).Select(parent.GetChild);

static IEnumerable<Transform> Shown(Transform t) => t.gameObject.activeInHierarchy ? Children(t).SelectMany(Shown).Prepend(t) : Enumerable.Empty<Transform>();

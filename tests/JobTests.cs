/*
 * Plays each job through the real scenes and scripts with Play's helpers, which step Loop in fixed
 * frames of 0.02 s. The checks read object states, texts, particle counts and the console lines
 * that stand in for sounds. Each test begins with Load or Begin, which replaces the previous
 * scene's objects, while Play's constructor resets the static game-started flag. Run rounds each
 * span to whole frames, so expected times and values carry a frame or so of tolerance.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

/// <summary>
/// One test a job of the jobs list.
/// </summary>
public class JobTests : Play {
	[Fact]
	public void Splash_fades_the_logo_then_loads_the_title() {
		Load("Splash Scene");
		Image logo = Find<Image>("Logo");
		Run(1);
		// After 1 s the logo is still opaque, at 1.7 s it is about half faded, and by 2.4 s the
		// title scene has replaced it.
		Assert.Equal(1f, logo.color.a);
		Run(0.7f);
		Assert.InRange(logo.color.a, 0.4f, 0.6f);
		Run(0.7f);
		Assert.True(Shown("Title"));
	}

	[Fact]
	public void Title_drops_the_text_lights_the_flames_then_loads_the_game() {
		Load("Start Scene");
		ParticleSystem flames = Find<ParticleSystem>("Flames");
		Run(1.3f);
		Assert.Equal(2.5f, Find<RectTransform>("Critical").anchoredPosition.y, 1f);
		// The trimmed console text ends with the most recent sound, so EndsWith checks which cue
		// played last.
		Assert.EndsWith("cue 1", sounds.ToString().Trim());
		Run(0.8f);
		Assert.True(flames.isPlaying);
		Assert.EndsWith("cue 2", sounds.ToString().Trim());
		Run(1);
		Assert.EndsWith("cue 3", sounds.ToString().Trim());
		Assert.Equal(0f, flames.transform.position.x, 0.2f);
		Assert.Equal(10f, flames.shape.radius, 0.5f);
		Run(3.1f);
		Assert.False(flames.isPlaying);
		Assert.InRange(Find<Image>("Mass").color.a, 0.8f, 0.99f);
		Run(1.4f);
		Assert.True(Shown("Congregation"));
	}

	[Fact]
	public void Begin_rings_the_bell_then_shows_the_first_incident() {
		Load("Game Scene");
		// Load's step builds the scene only at its end, so the scripts' Start methods run on this
		// next frame.
		Run(dt);
		// Score UI is inactive, so this Button is the Begin button of Start UI.
		GameObject startUI = GameObject.Find("Start UI"), button = GameObject.Find("Button");
		Click("Button");
		Assert.False(button.activeSelf);
		Assert.EndsWith("opening bell", sounds.ToString().Trim());
		// The opening bell clip lasts 2 s, so at 1.9 s after the click the game has not started,
		// and at 2.1 s it has.
		Run(1.9f);
		Assert.False(CongregationManager.gameStarted);
		Run(0.2f);
		Assert.True(button.activeSelf);
		Assert.False(startUI.activeSelf);
		Assert.True(Shown("Scenario UI"));
		Assert.False(Shown("Score UI"));
		Assert.True(CongregationManager.gameStarted);
		Assert.EndsWith("organ", sounds.ToString().Trim());
		Assert.Equal(0f, Camera.main.GetComponent<VignetteAndChromaticAberration>().blur);
	}

	[Fact]
	public void Seating_gives_96_congregants_24_of_them_rare() {
		Load("Game Scene");
		Run(dt);
		CongregationManager manager = Find<CongregationManager>("Congregation");
		Assert.Equal(96, GameObject.FindGameObjectsWithTag("Congregant").Length);
		Assert.Equal(24, congregants.Count(c => c.rareType));
		foreach (CongregantBehaviour c in congregants) {
			// Zero age or leaning counts as neither old nor young, conservative nor liberal, and
			// falls to green below; a rare congregant aged -30 with leaning 10 is young and
			// conservative, so blonde, a pairing no common one may have.
			bool old = c.age > 0, young = c.age < 0, conservative = c.conservativeness > 0, liberal = c.conservativeness < 0;
			Assert.Equal(c.rareType ? 10 : 5, c.donationvalue);
			if (c.rareType)
				Assert.False(old && conservative || young && liberal);
			else
				Assert.False(old && liberal || young && conservative);
			SpriteRenderer sprite = c.GetComponent<SpriteRenderer>();
			Assert.Contains(sprite.sprite, manager.characterSprites);
			Color colour = old && liberal ? manager.brown : young && liberal ? manager.blue : young && conservative ? manager.blonde : manager.green;
			Assert.Equal(colour, sprite.color);
		}
	}

	[Fact]
	public void Incident_shows_its_responses_coloured_on_the_first_buttons() {
		Load("Game Scene");
		Run(dt);
		// allScenarios maps an incident's text to its response labels and their vectors.
		Dictionary<string, Vector2> responses = new Scenarios().allScenarios[Find<Text>("Scenario").text];
		Transform panel = GameObject.Find("Response").transform;
		for (int i = 0; i < panel.childCount; i++) {
			Transform button = panel.GetChild(i);
			Assert.Equal(i < responses.Count, button.gameObject.activeSelf);
			if (i >= responses.Count)
				continue;
			Text label = button.GetChild(0).GetComponent<Text>();
			Vector2 vector = responses[label.text];
			Assert.Equal(responses.Keys.ElementAt(i), label.text);
			// A response with x > 0 and y > 0 is green, x > 0 and y <= 0 is brown, x <= 0 and y >
			// 0 is blonde, and any other is blue.
			Assert.Equal(vector.x > 0 ? (vector.y > 0 ? Scenes.green : Scenes.brown) : (vector.y > 0 ? Scenes.blonde : Scenes.blue), label.color);
		}
	}

	[Fact]
	public void Answer_moves_every_congregants_happiness_and_shows_a_new_incident() {
		Begin();
		string incident = Find<Text>("Scenario").text;
		Vector2 response = new Scenarios().allScenarios[incident][Find<Button>("Button 0").transform.GetChild(0).GetComponent<Text>().text];
		float[] before = congregants.Select(c => c.happiness).ToArray();
		Click("Button 0");
		for (int i = 0; i < congregants.Count; i++) {
			CongregantBehaviour c = congregants[i];
			float change = c.happiness - before[i];
			// The change is either 0 or (|age| + |x|) * 0.1, rounded to three places to absorb
			// float error; age 30 with x 20 gives 5.
			Assert.Contains(Math.Round(Math.Abs(change), 3), new[] { 0, Math.Round((Math.Abs(c.age) + Math.Abs(response.x)) * 0.1, 3) });
			Assert.Equal(change > 0 ? 20 : 0, Particles(c, "Happy Particles"));
			Assert.Equal(change < 0 ? 20 : 0, Particles(c, "Sad Particles"));
		}
		Assert.NotEqual(incident, Find<Text>("Scenario").text);
	}

	[Fact]
	public void Walk_out_leaves_by_the_aisle_and_the_doors() {
		Begin();
		CongregantBehaviour c = congregants[0];
		float happiness = c.happiness;
		Run(1);
		// While the game runs, happiness falls by 1 a second.
		Assert.Equal(happiness - 1, c.happiness, 0.01f);
		c.happiness = 0;
		Vector3 aisle = c.transform.parent.FindChild("Aisle Waypoint").position;
		bool sidestepped = false, reachedAisle = false;
		// The loop stops after 12 s or once the destroyed congregant compares equal to null.
		for (int frame = 0; frame < 600 && c != null; frame++) {
			Loop.Step(dt);
			sidestepped |= c.transform.localPosition == new Vector3(1, 0, 0);
			reachedAisle |= c.transform.position == aisle;
		}
		Assert.True(c.leaving);
		Assert.True(sidestepped);
		Assert.True(reachedAisle);
		Assert.True(c == null);
	}

	[Fact]
	public void Timer_counts_down_from_45_then_ends_the_round() {
		Load("Game Scene");
		Run(dt);
		Assert.Equal("45", Find<Text>("Timer Text").text);
		Click("Button");
		Run(3);
		Assert.Equal("44", Find<Text>("Timer Text").text);
		// The bell takes 2 s and the timer 45 s, so the round ends 47 s after the click: 46.5 s
		// shows no score, 47.1 s does.
		Run(43.5f);
		Assert.False(Shown("Score UI"));
		Run(0.6f);
		Assert.True(Shown("Score UI"));
	}

	[Fact]
	public void Score_counts_the_donations_of_those_still_seated() {
		Begin();
		// Eight seconds let the first congregant walk out and be destroyed, while the second has
		// had one frame and is still leaving, so only seats 2 onward count.
		congregants[0].happiness = 0;
		Run(8);
		congregants[1].happiness = 0;
		Run(dt);
		Find<CongregationManager>("Congregation").EndGame();
		Assert.True(congregants[0] == null);
		Assert.True(congregants[1].leaving);
		Assert.Equal(congregants.Skip(2).Sum(c => c.donationvalue).ToString(), Find<Text>("Score").text);
		Assert.False(Shown("Scenario UI"));
		Assert.False(Shown("Start UI"));
		Assert.Equal(1f, Camera.main.GetComponent<VignetteAndChromaticAberration>().blur);
	}

	[Fact]
	public void Play_again_loads_a_new_round() {
		Begin();
		Find<CongregationManager>("Congregation").EndGame();
		CongregantBehaviour first = congregants[0];
		Click("Button");
		// The click sets a load that runs at the end of the next step, and seating needs the frame
		// after.
		Run(2 * dt);
		Assert.True(first == null);
		Assert.Equal(96, congregants.Count(c => c != null));
		Assert.NotEqual("", Find<Text>("Scenario").text);
		Assert.True(Shown("Start UI"));
		Assert.False(Shown("Score UI"));
	}

	[Fact]
	public void Coughs_come_every_5_to_7_seconds_at_a_varied_pitch() {
		Begin();
		List<float> coughs = new List<float>();
		for (int frame = 0; frame < 1000; frame++) {
			// Counting pieces of the split text before and after each step records the time of
			// each new cough.
			int heard = sounds.ToString().Split("cough").Length;
			Loop.Step(dt);
			if (sounds.ToString().Split("cough").Length > heard)
				coughs.Add(frame * dt);
		}
		Assert.InRange(coughs[0], 4.8f, 5.1f);
		for (int i = 1; i < coughs.Count; i++)
			Assert.InRange(coughs[i] - coughs[i - 1], 5 - dt, 7 + 2 * dt);
		AudioSource[] sources = GameObject.Find("Audio Manager").GetComponents<AudioSource>();
		// Sources follow the order they were added: bell, three coughs, organ.
		Assert.All(sources.Skip(1).Take(3).Select(s => s.pitch), pitch => Assert.InRange(pitch, 0.75f, 1.25f));
		Assert.Contains(sources.Skip(1).Take(3), s => s.pitch != 1);
		Assert.Equal(1, sources[0].pitch);
		Assert.Equal(1, sources[4].pitch);
	}

	[Fact]
	public void Priest_turns_after_a_second_then_back_and_forth() {
		Load("Game Scene");
		Transform priest = GameObject.Find("Priest").transform;
		Run(0.96f);
		Assert.Equal(0f, priest.eulerAngles.z);
		Run(0.06f);
		Assert.Equal(-90f, priest.eulerAngles.z);
		float waited = 0;
		for (; waited < 5 && priest.eulerAngles.z != 0; waited += dt)
			Loop.Step(dt);
		// After its first turn, the priest turns back within 2 to 4 s.
		Assert.InRange(waited, 2 - dt, 4 + dt);
	}
}

/*
 * Checks the rules behind the jobs: the happiness change is driven directly on one seated
 * congregant with forced age and leaning, while the UI and the round's end are checked through the
 * Game scene. Play's helpers supply the loading, stepping and clicking.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

/// <summary>
/// The rules the jobs rest on, through the same scenes and scripts.
/// </summary>
public class RuleTests : Play {
	[Fact]
	public void Happiness_rises_falls_or_stays_by_the_signs_of_age_leaning_and_response() {
		Load("Game Scene");
		Run(dt);
		CongregantBehaviour c = congregants[0];
		// Age, conservativeness, then a response that pleases, one that upsets and one that leaves
		// happiness alone; a zero counts as young or liberal.
		var kinds = new[] {
			(0f, 0f, new Vector2(-20, -5), new Vector2(20, 5), new Vector2(20, -5)),
			(-30f, 10f, new Vector2(-20, 5), new Vector2(20, -5), new Vector2(20, 5)),
			(30f, 0f, new Vector2(20, -5), new Vector2(-20, 5), new Vector2(20, 5)),
			(30f, 10f, new Vector2(20, 5), new Vector2(-20, -5), new Vector2(-20, 5)),
		};
		foreach (var (age, conservativeness, pleases, upsets, leaves) in kinds) {
			c.age = age;
			c.conservativeness = conservativeness;
			// Every response here has |x| = 20, so age -30 moves happiness by 5 and age 0 by 2.
			float amount = (Math.Abs(age) + 20) * 0.1f;
			Answer(c, pleases, amount, 20, 0);
			Answer(c, upsets, -amount, 0, 20);
			Answer(c, leaves, 0, 0, 0);
		}
	}

	/// <summary>
	/// Checks one call of HappinessCalculations: happiness moves by change within 0.001, and
	/// exactly happy and sad particles are emitted.
	/// </summary>
	static void Answer(CongregantBehaviour c, Vector2 response, float change, int happy, int sad) {
		float happiness = c.happiness;
		int happyBefore = Particles(c, "Happy Particles"), sadBefore = Particles(c, "Sad Particles");
		c.HappinessCalculations(response);
		Assert.Equal(happiness + change, c.happiness, 0.001f);
		Assert.Equal(happy, Particles(c, "Happy Particles") - happyBefore);
		Assert.Equal(sad, Particles(c, "Sad Particles") - sadBefore);
	}

	[Fact]
	public void ChangeUI_with_another_word_changes_nothing() {
		Load("Game Scene");
		Run(dt);
		// An unknown word must leave the start screen, the game flag, the blur and the silence as
		// they were.
		Find<UIManager>("UI Canvas").ChangeUI("Pause");
		Run(3);
		Assert.True(Shown("Button"));
		Assert.True(Shown("Start UI"));
		Assert.False(Shown("Score UI"));
		Assert.False(CongregationManager.gameStarted);
		Assert.Equal(1f, Camera.main.GetComponent<VignetteAndChromaticAberration>().blur);
		Assert.DoesNotContain("[sound]", sounds.ToString());
	}

	[Fact]
	public void Answering_the_eleventh_incident_ends_the_round() {
		Begin();
		HashSet<string> incidents = new HashSet<string>();
		// Eleven answers, each to a different incident, with the score shown only after the last.
		for (int i = 0; i < 11; i++) {
			Assert.False(Shown("Score UI"));
			Assert.True(incidents.Add(Find<Text>("Scenario").text));
			Click("Button 0");
		}
		Assert.True(Shown("Score UI"));
		Assert.False(CongregationManager.gameStarted);
	}
}

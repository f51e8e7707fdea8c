/*
 * Runs a timed round. It fills a 6×4×4 grid of congregants from its child hierarchy, gives them
 * random traits and colours, counts down the timer, drains every congregant's happiness and
 * forwards each chosen response to all of them. When the timer reaches zero, or ResponseButtons
 * runs out of scenarios, EndGame stops the round and shows the donations of those still seated.
 * gameStarted is static and is read by AudioManager to gate its per-frame work.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class CongregationManager : MonoBehaviour {
	public static bool gameStarted = false;

	static CongregantBehaviour[,,] congregationArray;
	static CongregantBehaviour[] rareCongregants;

	ResponseButtons responseButtons;
	UIManager uiManager;

	bool gameEnded = false;
	
	public float gameTimer = 45f;

	Text timerText;

	public List <Sprite> characterSprites;

	public Color32 brown;
	public Color32 blue;
	public Color32 green;
	public Color32 blonde;

	void Start () {
		congregationArray = new CongregantBehaviour[6,4,4];

		rareCongregants = new CongregantBehaviour[24];
		
		// Rare congregants must be flagged first, because GenerateCongregation only rolls traits
		// for those not already marked rare.
		GenerateRareCongregants();
		GenerateCongregation();

		responseButtons = GameObject.Find ("Response").GetComponent<ResponseButtons>();
		uiManager = GameObject.Find ("UI Canvas").GetComponent<UIManager>();
		timerText = GameObject.Find ("Timer Text").GetComponent<Text>();


		responseButtons.Initalize();
	}

	void Update () {
		if(gameStarted) {
			gameTimer -= Time.deltaTime;
			timerText.text = Mathf.RoundToInt(gameTimer).ToString();

			// While the round runs, everyone's happiness falls by one per second.
			HappinessDecay();
		}

		// gameEnded makes this path call EndGame only once.
		if(gameTimer <= 0 && !gameEnded) {
			gameEnded = true;
			EndGame ();
		}
	}

	/// <summary>
	/// Regular congregants give 5 and rare ones 10, so 24 rare and 72 regular congregants all
	/// staying score 600, and anyone leaving gives nothing.
	/// </summary>
	short CalculateScore() {
		short totalScore = 0;

		foreach(CongregantBehaviour congregant in congregationArray){
			if(congregant != null && congregant.leaving == false)
				totalScore += congregant.donationvalue;
		}
		return totalScore;
	}

	public void EndGame() {
		gameStarted = false;

		uiManager.ChangeUI("Score");
		uiManager.ShowScore(CalculateScore());
	}

	public void SendResponseToCongregants(Vector2 responseValues) {
		foreach(CongregantBehaviour congregant in congregationArray)
		{
			if(congregant != null)
				congregant.HappinessCalculations(responseValues);
		}
	}

	void HappinessDecay() {
		foreach(CongregantBehaviour congregant in congregationArray)
		{
			congregant.happiness -= Time.deltaTime;
		}
	}

	void GenerateRareCongregants() {
		GameObject[] congregants = GameObject.FindGameObjectsWithTag("Congregant");

		byte[] randomlySelectedCongregants = new byte[rareCongregants.Length];

		for (byte i = 0; i < randomlySelectedCongregants.Length; i++)
		{
			bool numberAccepted = false;

			// Redraws until the index is absent from the i entries already chosen, which gives 24
			// distinct picks. At least 24 tagged congregants must exist, or this loop never ends.
			while(!numberAccepted){
				randomlySelectedCongregants[i] = (byte) Mathf.RoundToInt(Random.Range(0,congregants.Length));

				numberAccepted = System.Array.IndexOf(randomlySelectedCongregants, randomlySelectedCongregants[i], 0, i) < 0;
			}
		}

		for (byte i = 0; i < randomlySelectedCongregants.Length; i++)
		{
			for (byte j = 0; j < congregants.Length; j++)
			{
				if(j == randomlySelectedCongregants[i])
					rareCongregants[i] = congregants[j].GetComponent<CongregantBehaviour>();
			}
		}

		foreach(CongregantBehaviour rareCongregant in rareCongregants) {
			rareCongregant.rareType = true;

			// Rerolls until the traits are not both positive or both negative. Rare congregants
			// therefore end up young and conservative, old and liberal, or zero on an axis;
			// integer Random.Range gives -50 to 49.
			while(true) {
				rareCongregant.age = Mathf.Round(Random.Range(-50, 50));
				rareCongregant.conservativeness = Mathf.Round(Random.Range(-50,50));
				rareCongregant.donationvalue = 10;
				if(rareCongregant.age > 0 && rareCongregant.conservativeness > 0) // if old and conservative
					continue;
				else if (rareCongregant.age < 0 && rareCongregant.conservativeness < 0) // if young and liberal
					continue;
				else 
					break;
			}
		}
	}

	void GenerateCongregation() {
		for(byte rows = 0; rows < 6; rows++) {
			for(byte seats = 0; seats < 4; seats++) {
				for(byte pews = 0; pews < 4; pews++) {
					
					// Children are walked as rows, then seats, then pews, so the hierarchy needs
					// 6, 4 and 4 children at those levels.
					CongregantBehaviour congregantBehaviour = transform.GetChild(rows).GetChild(seats).GetChild(pews).GetComponent<CongregantBehaviour>();
					
					if(!congregantBehaviour.rareType) {
						// This is the opposite filter: regular congregants are never old and
						// liberal, or young and conservative.
						while(true) {
							congregantBehaviour.age = Mathf.Round(Random.Range(-50, 50));
							congregantBehaviour.conservativeness = Mathf.Round(Random.Range(-50,50));
							congregantBehaviour.donationvalue = 5;
							if(congregantBehaviour.age > 0 && congregantBehaviour.conservativeness < 0) // if old and liberal
								continue;
							else if (congregantBehaviour.age < 0 && congregantBehaviour.conservativeness > 0) // if young and conservative
								continue;
							else 
								break;
						}
					}
					
					SpriteChange(congregantBehaviour.gameObject.GetComponent<SpriteRenderer>(), congregantBehaviour);

					congregationArray[rows, seats, pews] = congregantBehaviour;
				}
			}
		}
	}

	/// <summary>
	/// Picks a random sprite and tints it by quadrant. Any unmatched case, including a zero age,
	/// falls to green, so age 0 with conservativeness -10 is green.
	/// </summary>
	void SpriteChange(SpriteRenderer congregantSpriteRenderer, CongregantBehaviour congregantBehaviour) {
		int randomSprite = Random.Range(0,characterSprites.Count);

		congregantSpriteRenderer.sprite = characterSprites[randomSprite];

		if(congregantBehaviour.age > 0 && congregantBehaviour.conservativeness < 0) 
			congregantSpriteRenderer.color = brown; 													// Old and Liberal
		
		else if(congregantBehaviour.age < 0 && congregantBehaviour.conservativeness < 0) 
			congregantSpriteRenderer.color = blue; 														// Young and Liberal
		
		else if(congregantBehaviour.age < 0 && congregantBehaviour.conservativeness > 0) 
			congregantSpriteRenderer.color = blonde; 													// Young and Conservative
		
		else 
			congregantSpriteRenderer.color = green;														// Old and Conservative
	}
}

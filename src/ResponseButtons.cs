/*
 * Drives the scenario text and the answer buttons. Initalize copies the scenario names and
 * response dictionaries into parallel lists, shows a random scenario and attaches a click handler
 * to each button. Each click sends that response's vector to CongregationManager, then either
 * removes the shown scenario and draws another, or ends the game when it was the last one.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ResponseButtons : MonoBehaviour {
	
	List<Dictionary <string, Vector2>> allScenarios = new List<Dictionary <string,Vector2>>(1);
	public Dictionary<string,Vector2> currentScenario {get; private set;}
	List<string> responeType = new List<string>(4);
	List<string> ScenarioName;
	
	public List<Color> typeColours;
	
	CongregationManager congregationManager;

	Scenarios scenario = new Scenarios();

	public void Initalize () {
		SetUpScenarios();
		SetUpButtons();
	}

	void Start() {
		congregationManager = GameObject.Find("Congregation").GetComponent<CongregationManager>();
	}

	void SetUpScenarios() {
		ScenarioName = new List<string>(scenario.allScenarios.Count);
		
		foreach(string keyName in scenario.allScenarios.Keys) {
			ScenarioName.Add(keyName);
			allScenarios.Add(scenario.allScenarios[keyName]);
		}
		
		StatementAssignments();		
	}

	void StatementAssignments () {
		responeType.Clear();

		// Removes the scenario on screen from both lists so it cannot come up again; when the text
		// or dictionary is not in a list, Remove just returns false.
		ScenarioName.Remove (GameObject.Find("Scenario").GetComponent<Text>().text);
		allScenarios.Remove (currentScenario);

		byte whichScenario = (byte) Mathf.RoundToInt(Random.Range(0,allScenarios.Count));

		GameObject.Find("Scenario").GetComponent<Text>().text = ScenarioName[whichScenario];
		currentScenario = allScenarios[whichScenario];

		AddTextToButtons();
	}

	void AddTextToButtons() {
		foreach (string response in currentScenario.Keys) {
			responeType.Add(response);
		}

		// Buttons past the response count are hidden. Shown buttons are coloured by the signs of x
		// and y, and a zero on either axis leaves the colour unchanged.
		for (byte i = 0; i < transform.childCount; i++){

			if(i < currentScenario.Count) {
				if(!transform.GetChild(i).gameObject.activeInHierarchy) {
					transform.GetChild(i).gameObject.SetActive(true);
				}

				Text buttonText = transform.GetChild(i).GetChild(0).GetComponent<Text>();
				buttonText.text = responeType[i];

				if(currentScenario[responeType[i]].x > 0 && currentScenario[responeType[i]].y > 0)
					buttonText.color = typeColours[0];
			
				else if(currentScenario[responeType[i]].x > 0 && currentScenario[responeType[i]].y < 0) 
					buttonText.color = typeColours[1];

				else if(currentScenario[responeType[i]].x < 0 && currentScenario[responeType[i]].y > 0)
					buttonText.color = typeColours[2];

				else if(currentScenario[responeType[i]].x < 0 && currentScenario[responeType[i]].y < 0) 
					buttonText.color = typeColours[3];
			}

			else {
				transform.GetChild(i).gameObject.SetActive(false);
			}
		}
	}

	void SetUpButtons () {
		for(int i = 0; i < transform.childCount; i++) {
			Button childButton = transform.GetChild(i).GetComponent<Button>();
			// The sibling index is read at click time and matches that button's position in
			// responeType.
			childButton.onClick.AddListener (() => Responses (responeType[childButton.transform.GetSiblingIndex()], childButton.transform.GetSiblingIndex()));
		}
	}

	void Responses(string responses, int whichButton) {
		congregationManager.SendResponseToCongregants(currentScenario[responses]);

		// The count still includes the scenario just answered, so the game ends once that scenario
		// was the last one.
		if(allScenarios.Count > 1){
			StatementAssignments();
		}
		else {
			congregationManager.EndGame();
		}
	}
}

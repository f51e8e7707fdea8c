/*
 * Switches between the start, scenario and score panels under this object and sets the camera blur
 * and audio that go with each. Start caches the panels by child name. ChangeUI picks the action
 * from a string and runs the scenario case as a coroutine, so it can wait for a sound to finish
 * first.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;

public class UIManager : MonoBehaviour
{
    private GameObject scenarioUI;
    private GameObject scoreUI;
    private GameObject startUI;
    private GameObject startButton;
    private GameObject audioManager;
    private Text scoreText;

    void Start ()
    {
        scoreUI = transform.FindChild("Score UI").gameObject;
        scenarioUI = transform.FindChild("Scenario UI").gameObject;
        startUI = transform.FindChild("Start UI").gameObject;
        startButton = startUI.transform.FindChild("Button").gameObject;
        scoreText = scoreUI.transform.FindChild("Score").GetComponent<Text>();
        audioManager = GameObject.Find("Audio Manager");
    }

    public void ShowScore(short totalScore)
    {
        scoreText.text = totalScore.ToString();
    }

    public void ChangeUI(string uiState)
    {
        // Any string other than the three cases leaves everything unchanged.
        switch (uiState)
        {
            case "Scenario":
                StartCoroutine(SetScenarioUI());
                break;
            case "Score":
                scenarioUI.SetActive(false);
                scoreUI.SetActive(true);
                startUI.SetActive(false);
                // The score view blurs the camera fully, and the scenario view sets the blur back
                // to 0.
                Camera.main.GetComponent<VignetteAndChromaticAberration>().blur = 1f;
                break;
            case "Start":
                SceneManager.LoadScene("Game Scene");
                break;
        }
    }

    IEnumerator SetScenarioUI()
    {
        startButton.SetActive(false);
        audioManager.GetComponent<AudioSource>().PlayDelayed(0f);
        // Waits the full clip length of the audio manager's first AudioSource, with the start
        // button hidden meanwhile.
        yield return new WaitForSeconds(audioManager.GetComponent<AudioSource>().clip.length);
        startButton.SetActive(true);
        scenarioUI.SetActive(true);
        scoreUI.SetActive(false);
        startUI.SetActive(false);
        // The game is flagged as started only after that sound has finished.
        CongregationManager.gameStarted = true;
        // Index 4 means the audio manager needs at least five AudioSource components.
        audioManager.GetComponents<AudioSource>()[4].PlayDelayed(0f);
        Camera.main.GetComponent<VignetteAndChromaticAberration>().blur = 0f;
    }
}

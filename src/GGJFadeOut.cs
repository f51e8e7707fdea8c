/*
 * Waits one second, fades this Image to transparent white over about 1.33 seconds, then loads the
 * start scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GGJFadeOut : MonoBehaviour {
	Image thisImage;
	// Use this for initialization
	void Start () {
		thisImage = GetComponent<Image>();
		StartCoroutine(FadeOutImage());
	}

	IEnumerator FadeOutImage () {
		Color currentColor = thisImage.color;
		Color targetColor = new Color(1f,1f,1f,0f);
		float fadeAmount = 0;
		yield return new WaitForSeconds(1);

		// Lerp always starts from the colour read at the start, so the fade is linear in
		// fadeAmount.
		while(fadeAmount < 1) {
			thisImage.color = Color.Lerp(currentColor,targetColor,fadeAmount);
			fadeAmount += Time.deltaTime * 0.75f;
			yield return null;
		}
		SceneManager.LoadScene("Start Scene");

		yield break;
	}
}

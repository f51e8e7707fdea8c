/*
 * Plays a timed intro on the start screen and then loads the Game Scene. After one second the
 * Critical text slides into place, and a second later flames spread across the middle. Three
 * seconds after that, the flames stop and both title images fade out. Start caches the scene
 * objects and the audio sources once, and the sequence coroutine and its helper coroutines then
 * share them.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StartScreenEvents : MonoBehaviour
{
    private ParticleSystem.ShapeModule flamesParticleShape;
    private Transform flamesTransform;
    private RectTransform criticalRectTransform;
    /// <summary>
    /// Indexed 0 to 2 in the order GetComponents returns them, so this object needs at least three
    /// AudioSource components.
    /// </summary>
    private AudioSource[] audioSources;
    private Image criticalImage;
    private Image massImage;

    void Start ()
    {
        flamesTransform = GameObject.Find("Flames").transform;
        flamesParticleShape = flamesTransform.GetComponent<ParticleSystem>().shape;
        criticalRectTransform = GameObject.Find("Critical").GetComponent<RectTransform>();
        audioSources = GetComponents<AudioSource>();
        criticalImage = GameObject.Find("Critical").GetComponent<Image>();
        massImage = GameObject.Find("Mass").GetComponent<Image>();

        StartCoroutine(StartScreenRoutine());
    }

    IEnumerator StartScreenRoutine()
    {
        // The steps wait 1 s, 1 s, 1 s and then 3 s, so the fade begins about six seconds after
        // Start.
        yield return new WaitForSeconds(1f);
        StartCoroutine(DropCriticalText());
        audioSources[0].PlayDelayed(0f);

        yield return new WaitForSeconds(1f);
        flamesTransform.GetComponent<ParticleSystem>().Play();
        audioSources[1].PlayDelayed(0f);
        StartCoroutine(InitiateFire());

        yield return new WaitForSeconds(1f);
        audioSources[2].PlayDelayed(0f);

        yield return new WaitForSeconds(3f);
        flamesTransform.GetComponent<ParticleSystem>().Stop();
        StartCoroutine(FadeOutImage(massImage));
        // Yielding on the critical fade holds the scene load until that fade ends. The mass fade
        // starts in the same frame at the same rate, so it finishes alongside it.
        yield return StartCoroutine(FadeOutImage(criticalImage));

        SceneManager.LoadScene("Game Scene");
    }

    IEnumerator DropCriticalText()
    {
        Vector2 UI_END_POSITION = new Vector2(0f, 2.5f);
        Vector2 UI_START_POSITION = criticalRectTransform.anchoredPosition;
        float lerpTime = 0f;

        while (lerpTime < 1f)
        {
            criticalRectTransform.anchoredPosition = Vector2.Lerp(UI_START_POSITION, UI_END_POSITION, lerpTime);
            // A rate of 5 per second makes the slide last about 0.2 s.
            lerpTime += Time.deltaTime * 5f;

            yield return null;
        }
    }

    IEnumerator InitiateFire()
    {
        // Only x and z move to zero; the flames keep their height.
        Vector3 newFlamesPosition = new Vector3(0f, flamesTransform.position.y, 0f);
        Vector3 currentFlamesPosition = flamesTransform.position;
        float lerpTime = 0f;

        while (lerpTime < 1f)
        {
            flamesTransform.position = Vector3.Lerp(currentFlamesPosition, newFlamesPosition, lerpTime);
            // The cached shape module is a handle to the particle system, so setting radius here
            // grows the live emitter from 0.01 to 10 over about one second.
            flamesParticleShape.radius = Mathf.Lerp(0.01f, 10f, lerpTime);
            lerpTime += Time.deltaTime;

            yield return null;
        }
    }

    IEnumerator FadeOutImage(Image image)
    {
        Color startColor = image.color;
        // The target is fully transparent white, so any tint also drifts toward white while the
        // image fades.
        Color newColor = new Color(1f, 1f, 1f, 0f);
        float fadeTime = 0f;

        while (fadeTime < 1f)
        {
            image.color = Color.Lerp(startColor, newColor, fadeTime);
            // At 0.75 per second the fade lasts about 1.33 s.
            fadeTime += Time.deltaTime * 0.75f;

            yield return null;
        }
    }
}

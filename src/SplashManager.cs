/*
 * Cycles through splash images with fades, then loads nextScene. Update acts as a state machine.
 * In SHOWING, it raises alpha over lerpDuration and then starts SustainImage, which holds the
 * image in SHOWN for timeInterval. In HIDING, it fades the image out, advances currentIndex, and
 * either shows the next sprite or loads the scene. The first image is the sprite the renderer
 * starts with, and sprites from index 1 onward are assigned by the fade-out step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashManager : MonoBehaviour {
    public SpriteRenderer ownRenderer;
    public Sprite[] splashSprites;
    public float timeInterval;

    public float lerpDuration;
    float lerpTimer;

    public string nextScene;
    private int currentIndex;
    public SplashState currentState;

    public enum SplashState {
        SHOWING,
        SHOWN,
        HIDING
    }

    void Start () {
        ShowSplash();
	}

    void Update() {
        if (currentState == SplashState.SHOWING) {
            lerpTimer += Time.deltaTime;
            // Alpha is lerpTimer / lerpDuration. For example, a lerpDuration of 0.5 at 60 fps
            // reaches full opacity after about 30 frames.
            ownRenderer.color = new Color(ownRenderer.color.r, ownRenderer.color.g, ownRenderer.color.b, (lerpTimer/lerpDuration));
            if (lerpTimer >= lerpDuration) {
                lerpTimer = 0;
                ownRenderer.color = new Color(ownRenderer.color.r, ownRenderer.color.g, ownRenderer.color.b, (1.0f));
                // The coroutine sets SHOWN before its first yield, so the state leaves SHOWING at
                // once and only one coroutine starts.
                StartCoroutine(SustainImage());
            }
        } else if (currentState == SplashState.HIDING) {
            lerpTimer += Time.deltaTime;
            ownRenderer.color = new Color(ownRenderer.color.r, ownRenderer.color.g, ownRenderer.color.b, (1-(lerpTimer/lerpDuration)));
            if (lerpTimer >= lerpDuration) {
                lerpTimer = 0;
                ownRenderer.color = new Color(ownRenderer.color.r, ownRenderer.color.g, ownRenderer.color.b, (0.0f));
                currentIndex++;
                // With three sprites, fading out index 2 moves the index to 3 and the scene loads.
                if (currentIndex < splashSprites.Length) {
                    ownRenderer.sprite = splashSprites[currentIndex];
                    ShowSplash();
                } else {
                    SceneManager.LoadScene(nextScene);
                }
            }
        }
    }


    IEnumerator SplashRoll() {
        yield return new WaitForSeconds(timeInterval);
        currentIndex++;
        if (currentIndex < splashSprites.Length) {
            ownRenderer.sprite = splashSprites[currentIndex];
            StartCoroutine(SplashRoll());
        } else {
            SceneManager.LoadScene(nextScene);
        }
    }

    void ShowSplash() {
        currentState = SplashState.SHOWING;
    }

    IEnumerator SustainImage() {
        currentState = SplashState.SHOWN;
        yield return new WaitForSeconds(timeInterval);

        HideSplash();
    }

    void HideSplash() {
        currentState = SplashState.HIDING;
    }
}

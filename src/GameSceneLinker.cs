/*
 * Starts the scene's intro animation, finding the IntroElementBehavior on first use and caching it
 * for later calls.
 */
using UnityEngine;

public class GameSceneLinker : MonoBehaviour {
    IntroElementBehavior introAnimScript;
	// Use this for initialization
	void Start () {
		
	}

    public void StartIntroAnimation() {
        CheckReferences();
        introAnimScript.PlayAnimation();
    }
	
    void CheckReferences() {
        // Unity's overloaded null check also treats a destroyed object as null, so a destroyed
        // cached reference is looked up again.
        if(introAnimScript == null) {
            introAnimScript = FindObjectOfType<IntroElementBehavior>();
        }
    }
}

/*
 * Each frame, enables exactly one of three SpriteShadow components and its renderer from the
 * jumper's state: slide, bike or normal.
 */
using UnityEngine;

public class ShadowSwitcher : MonoBehaviour {

    public SpriteShadow shadowNormal;
    public SpriteShadow shadowBike;
    public SpriteShadow shadowSlide;

    public JumperCustom jumper;

    public void Update () {
	    // Sliding is checked first, so if both flags are true the slide shadow wins. The
	    // components are disabled along with their renderers because SpriteShadow's Update turns
	    // its renderer back on whenever its raycast hits.
	    if (jumper.IsSliding) {
            shadowNormal.enabled = false;
            shadowBike.enabled = false;
            shadowSlide.enabled = true;

            shadowNormal.ownRenderer.enabled = false;
            shadowBike.ownRenderer.enabled = false;
            shadowSlide.ownRenderer.enabled = true;
        } else if (jumper.IsBiking) {
            shadowNormal.enabled = false;
            shadowBike.enabled = true;
            shadowSlide.enabled = false;

            shadowNormal.ownRenderer.enabled = false;
            shadowBike.ownRenderer.enabled = true;
            shadowSlide.ownRenderer.enabled = false;
        } else {
            shadowNormal.enabled = true;
            shadowBike.enabled = false;
            shadowSlide.enabled = false;

            shadowNormal.ownRenderer.enabled = true;
            shadowBike.ownRenderer.enabled = false;
            shadowSlide.ownRenderer.enabled = false;
        }
	}
}

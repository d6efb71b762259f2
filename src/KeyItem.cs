using UnityEngine;
using MoreMountains.Tools;
using UnityEngine.UI;
using MoreMountains.InfiniteRunnerEngine;

using PathologicalGames;

public class KeyItem : MonoBehaviour {

    public _2dxFX_GrayScale grayer;
    public Image checkMark;
    public Image image;

    // Start is called before the first frame update
    void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Collected shows the icon in colour with a check mark. Uncollected greys it and hides the
    /// mark.
    /// </summary>
    public void Collected() {
        grayer.enabled = false;
        checkMark.enabled = true;
    }

    public void Uncollected() {
        grayer.enabled = true;
        checkMark.enabled = false;
    }
}

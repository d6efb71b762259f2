using UnityEngine;

/// <summary>
/// Hides an obstacle's shadow once it is bashed; a pooled obstacle gets it back when re-enabled.
/// </summary>
public class DisableShadow : MonoBehaviour
{
    public SpriteShadow shadow;

    void OnEnable()
    {
        SetShadow(true);
    }

    public void HideShadow()
    {
        SetShadow(false);
    }

    // The renderer is switched as well as the component, as ShadowSwitcher does.
    private void SetShadow(bool on)
    {
        shadow.enabled = on;
        shadow.ownRenderer.enabled = on;
    }
}

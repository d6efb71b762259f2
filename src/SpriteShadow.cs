/*
 * Places a shadow sprite on the ground below raycastOrigin each frame. A downward 2D raycast finds
 * the ground, and the height above it sets the scale through scalingCurve. When nothing is hit
 * within raycastDistance, the renderer is hidden.
 */
using UnityEngine;

public class SpriteShadow : MonoBehaviour {

    [SerializeField]
    private Transform raycastOrigin;
    [SerializeField]
    private Transform spriteContainer;
    [SerializeField]
    private LayerMask layerMask;
    [SerializeField]
    private float minRange;
    [SerializeField]
    private float maxRange;
    [SerializeField]
    private float raycastDistance;
    [SerializeField]
    private AnimationCurve scalingCurve;
    [SerializeField]
    public SpriteRenderer ownRenderer;

    private RaycastHit2D hit;

    private void Update()
    {
        hit = Physics2D.Raycast(raycastOrigin.position, Vector2.down, raycastDistance, layerMask);

        // If nothing was hit, hide the shadow and exit early
        if (hit.collider == null)
        {
            // Only the renderer is hidden, so this Update keeps running and shows the shadow again
            // once ground is found.
            ownRenderer.enabled = false;
            return;
        } else {
            if (!ownRenderer.enabled) {
                ownRenderer.enabled = true;
            }
        }
            
        // Update position using raycast hit point
        spriteContainer.position = hit.point;

        // Calculate distance and evaluate result to determine scale
        float distance = Vector3.Distance(raycastOrigin.position, hit.point);
        // The distance is clamped to minRange..maxRange and then divided by maxRange. For example,
        // min 0.5, max 4 and distance 2 give a curve input of 0.5.
        spriteContainer.localScale = Vector3.one * scalingCurve.Evaluate(Mathf.Clamp(distance, minRange, maxRange) / maxRange);
    }
}

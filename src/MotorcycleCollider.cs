/*
 * Turns enemy contacts during a motorcycle speed boost into a bash: the enemy's animator gets the
 * bashed trigger, the camera shakes, OnBashed fires and a hit effect spawns just ahead.
 */
using UnityEngine;
using UnityEngine.Events;
using MoreMountains.InfiniteRunnerEngine;

public class MotorcycleCollider : MonoBehaviour {
    public GameObject hitFx;
    public UnityEvent OnBashed;
    public CameraShake cs;

    public float xOffset = 1f;


	// Use this for initialization
	void Start () {
	}

    /// <summary>
    /// Looks up the camera shake on each enable; OnTriggerEnter2D retries the lookup if it is still
    /// null.
    /// </summary>
    void OnEnable() {
        cs = FindObjectOfType<CameraShake>();
    }

    void OnTriggerEnter2D(Collider2D other) {
        if(cs == null) cs = FindObjectOfType<CameraShake>();
        // Only Enemy-tagged colliders count, and only while GameManager is SpeedBoosting.
        // ObstacleBehavior is tried before ObstacleBoxCollider, and the shake runs only when one
        // of them is found; OnBashed, the xOffset-shifted effect and shadow hiding run either way.
        if(other.tag == "Enemy" && (GameManager.Instance.Status == GameManager.GameStatus.SpeedBoosting) && this.gameObject.activeSelf) {
            ObstacleBehavior ob = other.GetComponent<ObstacleBehavior>();
            if(ob == null) {
                ObstacleBoxCollider otherOb = other.GetComponent<ObstacleBoxCollider>();
                if(otherOb != null) {
                    otherOb.ownAnimator.SetTrigger("bashed");
                    cs.Shake();
                }
            } else {
                ob.ownAnimator.SetTrigger("bashed");
                cs.Shake();
            }
            OnBashed.Invoke();
            GameObject go = Instantiate(hitFx);
            go.transform.position = new Vector3(this.transform.position.x + xOffset, this.transform.position.y, this.transform.position.z);

            DisableShadow ds = other.GetComponent<DisableShadow>();
            if(ds != null) {
                ds.HideShadow();
            }
        }
    }
}

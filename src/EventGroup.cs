using UnityEngine;
using UnityEngine.Events;

public class EventGroup : MonoBehaviour
{
    public Animator[] animators; // animator that handles the sprite of the story item
    public string triggerName;
    public string resetName;
    private bool isTriggered;
    public GameObject childTrigger;
    public UnityEvent OnPlayerEnter;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Fires triggerName on every animator before raising OnPlayerEnter, so listeners run after the
    /// animations have started.
    /// </summary>
    public void HandlePlayerEnter()
    {
        foreach(Animator animator in animators)
        {
            animator.SetTrigger(triggerName);
        }

        OnPlayerEnter.Invoke();

        isTriggered = true;
    }

    /// <summary>
    /// Resetting on disable lets the same group replay its animation when it is enabled again.
    /// </summary>
    private void OnDisable()
    {   
        foreach(Animator animator in animators)
        {
            animator.SetTrigger(resetName);
        }
        isTriggered = false;
    }

    void OnEnable()
    {
        // Reactivates the child trigger so a re-enabled group can be entered again.
        childTrigger.SetActive(true);
        foreach (Animator animator in animators)
        {
            animator.SetTrigger(resetName);
        }
    }
}

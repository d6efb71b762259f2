/*
 * Relays PlayerEntered to the parent EventGroup's HandlePlayerEnter; its 2D trigger callbacks are
 * empty and do nothing.
 */
using UnityEngine;

public class EventGroupTrigger : MonoBehaviour
{
    public EventGroup parentEvent;
    #region Gameover
    void OnTriggerStay2D(Collider2D other)
    {

    }
    void OnTriggerEnter2D(Collider2D other)
    {

    }
    #endregion Gameover
    #region Global methods
    public void PlayerEntered()
    {
        parentEvent.HandlePlayerEnter();
    }
    #endregion Global methods
}

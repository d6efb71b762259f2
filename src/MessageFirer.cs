/*
 * Broadcasts the Inspector-set messageContent string through MessageDispatcher with zero delay
 * when FireMessage is called.
 */
using UnityEngine;
using com.ootii.Messages;

public class MessageFirer : MonoBehaviour {

	[SerializeField] string messageContent;

	public void FireMessage() {
		MessageDispatcher.SendMessage(messageContent, 0f);
	}
}

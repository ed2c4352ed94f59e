/*
 * Keeps a list of listener GameObjects and sends them named messages with SendMessage, dropping
 * destroyed ones as it goes. Subclasses such as ParentButton call DispatchMessage.
 */
using UnityEngine;
using System.Collections.Generic;

public class DispatchingMonoBehaviour : MonoBehaviour
{	
	private List<GameObject> listeners = new List<GameObject>();
	
	public void AddEventListener(GameObject go)
	{
		if (!listeners.Contains(go)) {
			listeners.Add(go);
		}
	}
	
	public void RemoveEventListener(GameObject go)
	{
		listeners.Remove(go);
	}
	
	public void DispatchMessage(string message, object parameter)
	{
		GameObject listener;
		// Walking backwards lets RemoveAt drop a destroyed listener without skipping the entry
		// after it.
		for (int i=listeners.Count-1; i>=0; i--) {
			listener = listeners[i];
			
			if (listener) {
				if (parameter != null) {
					listener.SendMessage(message, parameter, SendMessageOptions.DontRequireReceiver);
				}
				else {
					listener.SendMessage(message, SendMessageOptions.DontRequireReceiver);
				}
			}
			else {
				listeners.RemoveAt(i);
			}
		}
	}
}

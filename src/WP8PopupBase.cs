/*
 * Popup base that holds title and message text and can dispatch events.
 */
using UnityEngine;
using UnionAssets.FLE;

public class WP8PopupBase : EventDispatcher {
	public string title;
	public string message;
} 

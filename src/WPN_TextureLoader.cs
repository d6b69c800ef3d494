using UnityEngine;
using System.Collections;

using UnionAssets.FLE;

public class WPN_TextureLoader : EventDispatcher {
	
	private string _url;

	public WPN_TextureLoader() {
	
	}

	public static WPN_TextureLoader Create() {
		GameObject go =  new GameObject("WPN_TextureLoader");
		return go.AddComponent<WPN_TextureLoader>();
	}

	public void LoadTexture(string url) {
		// The coroutine reads _url, so it has to be set before the coroutine starts.
		_url = url;
		StartCoroutine(LoadCoroutin());
	}

	private IEnumerator LoadCoroutin() {
		WWW www = new WWW(_url);
		yield return www;

		// Sends "loaded" with the texture once the request completes, or with none when it failed.
		dispatch("loaded", www.error == null ? www.texture : null);
		www.Dispose();
		Destroy(gameObject);
	}
}

using UnityEngine;



#if UNITY_WP8 && !UNITY_EDITOR
	using System.Xml.XPath;

	using UnionAssets.FLE;
	using WP8PopUps;
#endif

public class WP8NativeUtils  {


	public static void ShowPreloader() {
		#if UNITY_WP8 && !UNITY_EDITOR
		PopUp.ShowPreLoader(100);
		#endif
	}

	public static void HidePreloader() {
		#if UNITY_WP8 && !UNITY_EDITOR
		PopUp.HidePreLoader();
		#endif
	}



}

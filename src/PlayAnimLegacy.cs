using UnityEngine;

public class PlayAnimLegacy : MonoBehaviour
{

	public Animation Char;
	public string CharAnim;

	/// <summary>
	/// Each click restarts the named legacy clip on Char's Animation.
	/// </summary>
	void OnMouseUp()
	{
		Char.GetComponent<Animation>().Play(CharAnim);
	}
	// Update is called once per frame
	void Update ()
	{
	
	}
}

/*
 * On mouse release sets the animator's AnimNum to AnimCode and bolds the label. Each frame the
 * label turns normal once AnimNum holds another code.
 */
using UnityEngine;

public class PlayAnimMecanim : MonoBehaviour
{

	public Animator	_animator;
	public GUIText AnimText;
	public int AnimCode;
	
	
	public  void OnMouseUp()
	{
		_animator.SetInteger("AnimNum",AnimCode);
		AnimText.fontStyle = FontStyle.Bold;
	}
	
	public void Update ()
	{
		int state = _animator.GetInteger("AnimNum");
		if(state != AnimCode)
		{
			AnimText.fontStyle = FontStyle.Normal;
		}
	
	}
}

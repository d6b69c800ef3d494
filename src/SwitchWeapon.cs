/*
 * Toggles between two weapon objects on mouse release, keeping one active and showing the matching
 * button texture; Start forces weapon1 on. The check uses activeInHierarchy, so a weapon1 under an
 * inactive parent counts as off.
 */
using UnityEngine;

public class SwitchWeapon : MonoBehaviour
{
	
	public GameObject weapon1;
	public GameObject weapon2;
	public GUIElement weaponButton;
	public Texture button1;
	public Texture button2;

	void Start()
	{
		weapon1.SetActive(true);
		weapon2.SetActive(false);
		weaponButton.GetComponent<GUITexture>().texture = button1;
	}

	void OnMouseUp ()
	{
		if(weapon1.activeInHierarchy)
		{
			weapon2.SetActive(true);
			weapon1.SetActive(false);
			weaponButton.GetComponent<GUITexture>().texture = button2;
		}
		else
		{
			weapon1.SetActive(true);
			weapon2.SetActive(false);
			weaponButton.GetComponent<GUITexture>().texture = button1;
		}
	}
	// Update is called once per frame
	void Update ()
	{
	
	}
}

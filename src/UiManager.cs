using UnityEngine;

/// <summary>
/// Switches between the in-game UI and the shops; the shop tabs call the Show methods. A shop
/// stops the skills of the character in play, which it spawns anew on closing.
/// </summary>
public class UiManager : MonoBehaviour
{
    public InGameUI ingameUI;
    public MenuPlayer menuPlayer;
    public MenuPet menuTurret;
    public MenuPet menuDrone;

    public void HideAll()
    {
        Hide(ingameUI);
        Hide(menuPlayer);
        Hide(menuTurret);
        Hide(menuDrone);
    }

    void Hide(MenuCanvasBase canvas)
    {
        if (canvas.opened)
        {
            canvas.CloseCanvas();
        }
        canvas.gameObject.SetActive(false);
    }

    void Show(MenuCanvasBase canvas)
    {
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (canvas != ingameUI && player)
        {
            player.GetComponent<PlayerSkill>().CancelAllSkills();
        }
        HideAll();
        canvas.gameObject.SetActive(true);
        canvas.OpenCanvas();
    }

    public void ShowGameUI()
    {
        Show(ingameUI);
    }

    public void ShowPlayerMenu()
    {
        Show(menuPlayer);
        AnalyticsIntegration.ShowPlayerMenu();
    }

    public void ShowTurretMenu()
    {
        Show(menuTurret);
        AnalyticsIntegration.ShowTurretMenu();
    }

    public void ShowDroneMenu()
    {
        Show(menuDrone);
        AnalyticsIntegration.ShowDroneMenu();
    }
}

/*
 * Each time the panel is enabled, it runs the base OnEnable and then shows the player's current
 * instant bomb and death mode ticket counts from GameProperty.
 */
using UnityEngine;
using Marathon;
using UnityEngine.UI;

public class SelectGameModePanel : BackButtonSupportMonoBehaviour 
{
    public Text bombText;
    public Text tickectText;

    void Start () 
    {
    
    }

    void OnEnable()
    {
        base.OnEnable();
        bombText.text = Marathon.Singleton<GameProperty>.Instance.GetHeroInstantBom().ToString();
        tickectText.text = Marathon.Singleton<GameProperty>.Instance.GetHeroDeathModeTicket().ToString();
    }

    void Update () 
    {
    
    }
}

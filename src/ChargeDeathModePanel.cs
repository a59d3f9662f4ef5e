/*
 * Sends the player from this panel to the gamble, attendance or death-ticket shop panel. Each
 * handler first closes this panel through BackAction, then asks the scene's UIController to open
 * the target panel.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class ChargeDeathModePanel : BackButtonSupportMonoBehaviour {



	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void GoGameble()
	{
		BackAction();
		GameObject.FindObjectOfType<UIController>().ShowGamblePanel();
	}

	public void GoAttenceDiary(){
		BackAction();
		GameObject.FindObjectOfType<UIController>().ShowAttendancePanel(Marathon.Singleton<GameProperty>.Instance.GetLocalAttendanceDays());
	}

	public void GoBuyTicket(){
		BackAction();
		GameObject.FindObjectOfType<UIController>().ShowCoinShopDeathTickeIapPanel();
	}


}

/*
 * A reusable dialog whose buttons hide it first and then run the stored ok or cancel callback if
 * one is set, so a callback can show the dialog again.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlertView : MonoBehaviour {
	public Text titleText;

	public Text cancelText;
	public Text okText;

	public System.Action okAction;
	public System.Action cancelAction;


	public GameObject confirmRootPanel;
	public GameObject okRootPanel;


	public void okButtonClicked(){
		Hide ();
		if (okAction != null) {
			okAction ();
		}
	}

	public void cancelButtonClicked(){
		Hide ();
		if (cancelAction != null) {
			cancelAction ();
		}
	}

	public void Hide(){
		Debug.Log ("destroy alertView");
		gameObject.SetActive (false);
	}
}

/*
 * Owns one AlertView built from the "AlertView" resource prefab, which starts inactive and
 * survives scene loads. Show and the two Confirm overloads activate it, choose the one-button or
 * two-button panel, and store the callbacks and texts on the view.
 */
using UnityEngine;
using Marathon;

public class AlertViewController : Singleton<AlertViewController> {

	public AlertView alertView;

	public AlertViewController () {
		
	}

	protected override void Initialize()
	{
		base.Initialize ();

		GameObject obj = Object.Instantiate (Resources.Load ("AlertView")) as GameObject;
		obj.SetActive (false);
		GameObject.DontDestroyOnLoad (obj);

		alertView = obj.GetComponent<AlertView> ();
	}

	/// <summary>
	/// BackButtonController checks this and ignores Escape while a dialog is open.
	/// </summary>
	public bool IsActive(){
		return alertView.gameObject.activeSelf;
	}


	public void Show(string title, System.Action action){
		alertView.gameObject.SetActive (true);
		alertView.confirmRootPanel.SetActive (false);
		alertView.okRootPanel.SetActive (true);
		alertView.okAction = action;
		alertView.titleText.text = title;
	}

	public void Confirm(string title, System.Action okAction, System.Action cancelAction){
		alertView.gameObject.SetActive (true);
		alertView.confirmRootPanel.SetActive (true);
		alertView.okRootPanel.SetActive (false);
		alertView.okAction = okAction;
		alertView.cancelAction = cancelAction;
		alertView.titleText.text = title;

		// Labels both buttons from the localization keys "ok" and "cancel"; the overload below
		// takes the labels as arguments instead.
		alertView.okText.text = Marathon.Util.LocalizedText ("ok");
		alertView.cancelText.text = Marathon.Util.LocalizedText ("cancel");
	}

	public void Confirm(string title, string okTitle, System.Action okAction, string cancelTitle, System.Action cancelAction){
		alertView.gameObject.SetActive (true);
		alertView.confirmRootPanel.SetActive (true);
		alertView.okRootPanel.SetActive (false);
		alertView.okAction = okAction;
		alertView.cancelAction = cancelAction;
		alertView.okText.text = okTitle;
		alertView.cancelText.text = cancelTitle;
		alertView.titleText.text = title;
	}
}

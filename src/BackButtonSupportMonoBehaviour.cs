/*
 * Pushes itself onto BackButtonController when enabled and pops the top entry when disabled.
 * BackAction closes an attached MarathonPanel if there is one, otherwise it deactivates this
 * object.
 */
using UnityEngine;


public class BackButtonSupportMonoBehaviour : MonoBehaviour , BackButtonInterface {
	public BackButtonSupportMonoBehaviour(){
	
	}

	public void OnEnable(){
		BackButtonController.Instance.Push (this);
		Debug.Log("BackButtonSupportMonoBehaviour onEnalbe()");
	}

	public virtual void OnDisable(){
		BackButtonController.Instance.Pop ();
		Debug.Log("BackButtonSupportMonoBehaviour onDisalbe()");
	}


	public virtual void BackAction(){
		if (this.gameObject.GetComponent<MarathonPanel> () != null) {
			this.gameObject.GetComponent<MarathonPanel> ().Close ();
		} else {
			this.gameObject.SetActive(false);
		}

	}
}

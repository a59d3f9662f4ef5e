/*
 * Parameterless methods that deactivate this object or its parent, start rage mode on the first
 * GameController found, or play its start sound on the runtime audio controller.
 */
using UnityEngine;

public class Deactivator : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void DeactivateParentGameObject(){
		this.gameObject.transform.parent.gameObject.SetActive (false);
	}


	public void DeactivateGameObject(){
		this.gameObject.SetActive (false);
	}

	public void ApplyRageMode(){
		GameObject.FindObjectOfType<GameController> ().ApplyRageMode ();
	}

	public void PlayRageStart(){
		RuntimeGameObject.Instance.audioController.PlayRageStart ();
	}
	



}

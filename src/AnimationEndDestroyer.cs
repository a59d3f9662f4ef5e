using UnityEngine;

public class AnimationEndDestroyer : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Targets for animation events; DestroyParent needs this object to have a parent.
	/// </summary>
	public void Destroy(){
		GameObject.Destroy (this.gameObject);
	}


	public void DestroyParent(){
		GameObject.Destroy (this.gameObject.transform.parent.gameObject);
	}

	/// <summary>
	/// Uses the first LuckyBoxPanel found in the scene.
	/// </summary>
	public void PrepareOpenBoxEvent(){
		GameObject.FindObjectOfType<LuckyBoxPanel> ().PrepareOpenBoxEvent ();
	}

}

/*
 * Gives a panel the shared "window" animator controller, loaded from Resources on Start. Close
 * only plays the close clip. EventActionForClose hides either this object or its parent, depending
 * on hasParent.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(CanvasGroup))]
[DisallowMultipleComponent]
public class MarathonPanel : MonoBehaviour {

	/// <summary>
	/// When true, closing deactivates the parent object instead of this one.
	/// </summary>
	public bool hasParent = false;

	// Use this for initialization
	void Start () {
		if(GetComponent<Animator>() == null)
        {
            gameObject.AddComponent<Animator>();
        }
        GetComponent<Animator>().runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("window");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable()
	{
		
	}

    public void Close()
    {
        // Only starts the clip. Nothing in this method deactivates the object.
        GetComponent<Animator>().Play("gui_windowclose");
    }

	void EventActionForClose()
	{
		if (hasParent)
		{
			this.gameObject.transform.parent.gameObject.SetActive(false);
		}
		else
		{
			this.gameObject.SetActive(false);
		}
	}
}

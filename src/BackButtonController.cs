/*
 * Keeps a stack of back-button handlers. Tick ignores input while an alert is shown. On Escape it
 * opens the quit panel and returns true if the stack is empty, otherwise it calls the top
 * handler's BackAction.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SmartLocalization;
using Marathon;


public class BackButtonController : Singleton<BackButtonController> {

	private Stack<BackButtonInterface> backStack;

	public BackButtonController(){
	
	}

	protected override void Initialize()
	{
		base.Initialize ();
		backStack = new Stack<BackButtonInterface>();
	}

	public bool Tick(){
	
		if(AlertViewController.Instance.IsActive()){
			return false;
		}

		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (backStack.Count == 0) {
				RuntimeGameObject.Instance.uiController.quitgamePanel.SetActive (true);
				return true;
			}
			BackButtonInterface topPanel = backStack.Pop ();

			// Pop followed by Push only peeks; the handler leaves the stack when it is disabled.
			backStack.Push (topPanel);
			topPanel.BackAction();

		}
		return false;
	}

	public void Push(BackButtonInterface panel){
		backStack.Push (panel);
	}

	public void Pop(){
		if (backStack.Count > 0) {
			backStack.Pop ();
		}
	}
}

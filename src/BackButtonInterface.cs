/*
 * Declares the single method a screen implements to handle a back action.
 */
using UnityEngine;

public interface BackButtonInterface {
	void BackAction();
}

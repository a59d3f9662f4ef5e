/*
 * Data record that pairs the localization key of a tutorial description with a category number.
 */
using UnityEngine;

namespace Marathon { 
public class TutorialInfo 
{
	public string description_key;
	public int category;
}

}

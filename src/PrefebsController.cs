using UnityEngine;

/// <summary>
/// Holds prefab references set in the scene.
/// </summary>
public class PrefebsController : MonoBehaviour
{
	public GameObject circleGridItemCell;
	public GameObject rubiDropObject;
	public GameObject successShotObject;
}

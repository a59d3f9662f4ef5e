using UnityEngine;

/// <summary>
/// Balloon tab of the shop (follows GunPanel's pattern). Not written yet.
/// </summary>
public class AccessaryPanel : MonoBehaviour
{
	public void Refresh()
	{
		throw new System.NotImplementedException();
	}
}

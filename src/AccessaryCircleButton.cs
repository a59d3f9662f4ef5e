using UnityEngine;
using Marathon;

/// <summary>
/// Grid button for one gun in GunPanel. Not written yet.
/// </summary>
public class AccessaryCircleButton : MonoBehaviour
{
	public GunInfo gunInfo;

	public void AppplyGunInfo(GunInfo info)
	{
		throw new System.NotImplementedException();
	}

	public void Refresh()
	{
		throw new System.NotImplementedException();
	}
}

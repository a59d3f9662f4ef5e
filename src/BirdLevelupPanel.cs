using UnityEngine;
using Marathon;

/// <summary>
/// Collection detail: a bird's level and hunts, levelled up through BirdLevelController. Not
/// written yet.
/// </summary>
public class BirdLevelupPanel : MonoBehaviour
{
	public void LoadBird(UniqueBird model)
	{
		throw new System.NotImplementedException();
	}
}

using UnityEngine;

/// <summary>
/// Refreshes all three upgrade cells whenever the normal tab is shown, so levels and prices stay
/// current.
/// </summary>
public class NormalItemPanel : MonoBehaviour {

    public NormalItemCell reloadSpeedCell;

    public NormalItemCell scopeSizeCell;

    public NormalItemCell reloadCapacityCell;

	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	}

    void OnEnable()
    {
        reloadSpeedCell.Refresh();
        scopeSizeCell.Refresh();
        reloadCapacityCell.Refresh();
    }
}

using UnityEngine;
using System.Collections.Generic;
using Marathon;
public class CollectionPanel : MonoBehaviour
{
    
    public GameController gameController;
    public GameObject collectionContentView;
    public BirdLevelupPanel birdLevelupPanel;
    public UniqueBird currentUniqueBird;
    void Awake()
    {

    }
    void Start()
    {

    }

    void Update()
    {

    }

    public void LoadBird(UniqueBird model)
    {
        birdLevelupPanel.LoadBird(model);
        currentUniqueBird = model;
    }
    void OnEnable()
    {
        // Rebuilds the list first, because that call resets currentUniqueBird to the first listed
        // bird, which the next line then shows in the level-up panel.
        LoadCollectionBirds();
        LoadBird(currentUniqueBird);
    }
    public void LoadCollectionBirds()
    {
        // Clears previously spawned items so that enabling the panel again does not duplicate
        // them.
        collectionContentView.transform.DestroyChildren();
        List<UniqueBird> allbirds = new List<UniqueBird>();
        // Fetches ids 4 through the unique bird count; with a count of 10, i runs 0 to 6 and the
        // ids run 4 to 10.
        for (int i = 0; i < GameProperty.Instance.GetUniqueBirdCount() - 3; i++)
        {
            UniqueBird bird = UniqueBirdInfoParser.Instance.GetUniqueBird(i + 4);
            allbirds.Add(bird);
        }
        // The id one past the count is added only if the parser returns a bird for it.
        UniqueBird eggBird = UniqueBirdInfoParser.Instance.GetUniqueBird(GameProperty.Instance.GetUniqueBirdCount() + 1);
        if (eggBird != null)
            allbirds.Add(eggBird);
        // Reversing puts that extra bird first when it exists, then the ids in descending order,
        // so the first entry becomes the selected bird.
        allbirds.Reverse();
        currentUniqueBird = allbirds[0];
        foreach (var bird in allbirds)
        {
            GameObject circleUniqueBird = CircleUniqueBirdItem.InstanceObject(gameController, bird);
            if (circleUniqueBird != null)
                circleUniqueBird.transform.SetParent(collectionContentView.transform, false);
          
        }
        // Item birds are appended after the unique birds in parser order and are not reversed.
        for (int i = 0; i < UniqueBirdInfoParser.Instance.itemBirdInfos.Count; i++)
        {
            UniqueBird bird = UniqueBirdInfoParser.Instance.GetItemBird(i);
            GameObject circleUniqueBird = CircleUniqueBirdItem.InstanceObject(gameController, bird);
            if (circleUniqueBird != null)
                circleUniqueBird.transform.SetParent(collectionContentView.transform, false);
        }
    }
    public void RefreshAllCirclieUniqueBirdItem()
    {
        for (int i = 0; i < collectionContentView.transform.childCount; i++)
        {
            // Every child is assumed to carry a CircleUniqueBirdItem, as those spawned by
            // LoadCollectionBirds do.
            collectionContentView.transform.GetChild(i).GetComponent<CircleUniqueBirdItem>().RefreshNewmark();
        }
    }

}

/*
 * Fills a scroll content view with purchase cells from one of three lists held by IapInfoParser.
 * Each Refresh*Type call rebuilds the view from scratch. Refresh updates in place only the cells
 * whose category is WATCH_AD_FOR_RUBI.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Marathon;
using SmartLocalization;

public class CoinShopPanel : BackButtonSupportMonoBehaviour {
	public GameObject contentView;
	public GameObject iapItemCellPrefebs;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}


	public void RefreshIapType()
	{
		MakeItems(Marathon.Singleton<IapInfoParser>.Instance.iapInfos);
	}

	public void RefreshNoneIapType()
	{
		MakeItems(Marathon.Singleton<IapInfoParser>.Instance.noneIapInfos);
	}

	public void RefreshDeathTicketIapType()
	{
		MakeItems(Marathon.Singleton<IapInfoParser>.Instance.deathTicketIapInfos);
	}

	private void MakeItems(List<IapItem> infos)
	{

		// Clearing first means that switching list types never leaves cells from the previous
		// list.
		Extensions.DestroyChildren(contentView.transform);

		foreach (IapItem item in infos) {
			GameObject obj = Instantiate(iapItemCellPrefebs);
			obj.GetComponent<IapItemCell>().SetIapItem(item);
			// Passing false keeps the prefab's local layout instead of its world position.
			obj.transform.SetParent(contentView.transform,false);
		}
	}

	public void Refresh()
	{
		for (int i = 0; i < contentView.transform.childCount; i++) {
			Transform t = contentView.transform.GetChild(i);
			// Every child is expected to carry an IapItemCell.
			if(t.GetComponent<IapItemCell>().model.category ==  Marathon.IAPCATEGORY.WATCH_AD_FOR_RUBI){
				t.GetComponent<IapItemCell>().Refresh();
			}
		}

	}
}

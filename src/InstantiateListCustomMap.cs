/*
 * Builds the scrolling list of saved custom maps from the "ListMap" PlayerPrefs string. Each entry
 * gets an instantiated prefab carrying its id and thumbnail. UpdateName renumbers the items and
 * resizes the content after a deletion.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class InstantiateListCustomMap : MonoBehaviour {
	
	[SerializeField]
	private GameObject PrefabsCustomMap;
	[SerializeField]
	private GameObject Parent;
	
	int numberMap ;
	
	[HideInInspector]
	public List<GameObject> listMap = new List<GameObject>();
	
	void Start ()
	{
		UpdateListCustomMap();
	}	
	
	/// <summary>
	/// Clears existing children and listMap first, so calling this again rebuilds the list rather
	/// than appending to it.
	/// </summary>
	public void UpdateListCustomMap()
	{
		// reset list before instantiate list custome
		
		DestroyObj.ClearChildren(Parent.transform);
		listMap.Clear();
		
		string path = string.Empty;

		ListCusomMap.StringToList(PlayerPrefs.GetString("ListMap"));
		
		numberMap = ListCusomMap.GetCount;
		
		// With no saved maps the content width is left unchanged.
		if(ListCusomMap.GetCount == 0) { return; }
		
		for(int i = 0 ; i < numberMap ; i ++)
		{
			GameObject temp = Instantiate(PrefabsCustomMap);
			// The id stored here is read back by NameTitleCustomMap when this item is opened for
			// editing.
			temp.GetComponent<IdSelectMap>().IdPopup = ListCusomMap.ListCustomMap[i];
			temp.transform.parent = Parent.transform;
			// Names run "Map 1" to "Map n" by position; NameTitleCustomMap finds an item's index
			// by matching this name.
			temp.transform.name = "Map " + (i + 1);
			temp.transform.localScale = new Vector3(1 , 1 ,1);
			listMap.Add(temp);

			// write code load picture 
			if(ListCusomMap.GetItems(i) != null)
			{

				// The thumbnail path is persistentDataPath plus the item key plus ".png"; only the
				// iPhone branch inserts a "/" between them.
				if(Application.platform == RuntimePlatform.Android)
				{
					path = Application.persistentDataPath + ListCusomMap.GetItems(i) + ".png";
				}
				else if(Application.platform == RuntimePlatform.IPhonePlayer) {
			          path = Application.persistentDataPath + "/" + ListCusomMap.GetItems(i) + ".png";
			     } else
				{
					path = Application.persistentDataPath + ListCusomMap.GetItems(i) + ".png";
				}
				
				
				temp.transform.FindChild("Image").GetComponent<Image>().sprite = SaveReadPicture.ReadPicture(path);
			}
		}
		
		// Width is 386 per map plus 120, so 3 maps give 3 × 386 + 120 = 1278.
		transform.GetComponent<RectTransform>().sizeDelta = new Vector2(numberMap * 386  + 120, transform.GetComponent<RectTransform>().sizeDelta.y);
	}

	/// <summary>
	/// Renames the remaining items in list order after one is removed, so names stay equal to
	/// positions; e.g. deleting "Map 2" of three makes the old "Map 3" the new "Map 2".
	/// </summary>
	public void UpdateName(){
		int i = 0;

		foreach (var temp in listMap) {
			temp.transform.name = "Map " + (i + 1);
			temp.transform.FindChild("Title").GetComponent<Text>().text = temp.transform.name;
			i++;
		}

		transform.GetComponent<RectTransform>().sizeDelta = new Vector2(listMap.Count * 386  + 120, transform.GetComponent<RectTransform>().sizeDelta.y);
	}
}

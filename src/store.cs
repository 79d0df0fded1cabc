using UnityEngine;

/// <summary>
/// On the store panel: shows one item tab at a time.
/// </summary>
public class store : MonoBehaviour {

	// Tab 1 medic packs, 2 air strikes, 3 stabilizers, 4 time packs.
	public GameObject[] item_tabs;
	GameObject prev_panel;

	public void set_prev_panel(GameObject panel){
		prev_panel=panel;
	}

	public void open_store_panel_no(int no){
		for(int i=0;i<item_tabs.Length;i++)
		{
			item_tabs[i].SetActive(i==no-1);
		}
	}
}

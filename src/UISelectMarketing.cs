/*
 * Drives a picker where the player chooses a marketing type and then one of its variants for the
 * region in Selectedregion. Rows under marketinglist and variantlist are reused: rows beyond
 * DataStore.Instance.MarketingList, or beyond the chosen type's variants, are hidden, and the rest
 * are filled from that data. Each choice is stored here and copied into the UiMarketing2 component
 * two levels up. Variants already applied to the company, or still in progress for the region, are
 * drawn at 0.4 alpha and cannot be selected.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class UISelectMarketing : MonoBehaviour {
	public Transform marketinglist;
	public Transform variantlist;
	public Transform warning;
	/// <summary>
	/// -1 means nothing is selected, for all three indices.
	/// </summary>
	int selectedmarketing = -1;
	int selectedvariant = -1;
	int selectedregion = -1;

	public int Selectedmarketing{
		get{ return selectedmarketing;}
	}

	public int Selectedvariant{
		get{ return selectedvariant;}
	}

	public int Selectedregion {
		get {
			return selectedregion;
		}
		set {
			selectedregion = value;
		}
	}
	// Use this for initialization
	void Start () {
	
	}

	void OnEnable(){
		// Refills the list, then clears both selections, so each opening starts with nothing
		// picked.
		setmarketingcontent (); 
		setselectedmarketing();
		HideWarning ();
	}

	void clearselectedmarketing(int a = -1){
		for (int i = 0; i < marketinglist.childCount; i++) {
			// With the default a of -1 no row matches, so every highlight is switched off.
			if (i != a) {
				marketinglist.GetChild (i).FindChild ("SelectedBG").GetComponent<Image> ().enabled = false;
			} else {
				marketinglist.GetChild (i).FindChild ("SelectedBG").GetComponent<Image> ().enabled = true;
			}
		}
	}

	void clearselectedvariant(int a = -1){
		for (int i = 0; i < variantlist.childCount; i++) {
			if (i != a) {
				variantlist.GetChild (i).FindChild ("SelectedBG").gameObject.SetActive (false);
			} else {
				variantlist.GetChild (i).FindChild ("SelectedBG").gameObject.SetActive (true);
			}
		}
	}

	public void setselectedmarketing(int a = -1){
		// Turns off the previous highlight by its stored index before the new index replaces it.
		if (Selectedmarketing != -1) {
			marketinglist.GetChild (Selectedmarketing).FindChild ("SelectedBG").GetComponent<Image> ().enabled = false;
		}
		transform.parent.parent.GetComponent<UiMarketing2> ().selectedmarketing = a;
		selectedmarketing = a;
		// Clears the variant choice before the variants are redrawn, since the old variant index
		// belongs to the previous type.
		setselectedvariant ();
		setvariantcontent ();
		if (a == -1) {
			HideWarning ();
			clearselectedmarketing (a);
		} else {
			marketinglist.GetChild (Selectedmarketing).FindChild ("SelectedBG").GetComponent<Image> ().enabled = true;
			GameManager.Instance.playsongs (soundtype.click);
		}
	}

	void setmarketingcontent(){
		for (int i = 0; i < marketinglist.childCount; i++) {
			if(i<DataStore.Instance.MarketingList.Count){
				marketinglist.GetChild (i).gameObject.SetActive (true);
				setmarketingnode (marketinglist.GetChild (i), i);
			}else{
				marketinglist.GetChild (i).gameObject.SetActive (false);
			}
		}
		clearselectedmarketing ();
	}

	void setmarketingnode(Transform node, int a = 0){
		// An out-of-range index leaves the row as it was.
		if (a >= 0 && a < DataStore.Instance.MarketingList.Count) {
			node.FindChild ("Image").GetComponent<Image> ().sprite = DataStore.Instance.MarketingList [a].spriteImage;
			node.FindChild ("Content").FindChild ("Name").GetComponent<Text> ().text = DataStore.Instance.MarketingList [a].name;
			node.FindChild ("Content").FindChild ("Name").FindChild("DevCost").GetComponent<Text> ().text = "$"+DataStore.Instance.MarketingList [a].developmentcost;
			node.FindChild ("Content").FindChild ("Cost").GetComponent<Text> ().text = "$"+DataStore.Instance.MarketingList [a].dailyCost+" / Day";
			node.FindChild ("Content").FindChild ("Desc").GetComponent<Text> ().text = DataStore.Instance.MarketingList [a].description;
		}
	}

	internal void ShowWarning()
	{
		// Ends with the warning shown.
		HideWarning();
		warning.gameObject.SetActive(true);
	}

	void HideWarning()
	{
		warning.gameObject.SetActive(false);
	}

	void setvariantnode(Transform node, int a = 0){
		if (Selectedmarketing >= 0 && Selectedmarketing < DataStore.Instance.MarketingList.Count && 
			a >= 0 && a < DataStore.Instance.MarketingList[Selectedmarketing].variant.Length) {
			node.FindChild ("Name").GetComponent<Text> ().text = DataStore.Instance.MarketingList [Selectedmarketing].variant [a].name;
			node.FindChild ("Desc").GetComponent<Text> ().text = DataStore.Instance.MarketingList [Selectedmarketing].variant [a].desc;
		}
	}
		
	void setvariantcontent(){
		if (Selectedmarketing >= 0 && Selectedmarketing < DataStore.Instance.MarketingList.Count) {
			// The layout group is switched back on here; setselectedvariant turns it off and runs
			// first inside setselectedmarketing.
			variantlist.parent.GetComponent<HorizontalLayoutGroup> ().enabled = true;
			for (int i = 0; i < variantlist.childCount; i++) {
				if (i < DataStore.Instance.MarketingList [Selectedmarketing].variant.Length) {
					variantlist.GetChild (i).gameObject.SetActive (true);
					setvariantnode (variantlist.GetChild (i), i);
					// Rows are reused across types, so alpha is set both ways: 0.4 for done
					// variants and 1 for the rest, which undoes dimming left from an earlier type.
					if(alreadydone(Selectedregion, selectedmarketing, i)){
						foreach(Image a in variantlist.GetChild(i).GetComponentsInChildren<Image>()){
							a.color = new Color(a.color.r, a.color.g, a.color.b, 0.4f);
						}
						foreach(Text a in variantlist.GetChild(i).GetComponentsInChildren<Text>()){
							a.color = new Color(a.color.r, a.color.g, a.color.b, 0.4f);
						}
					}else{
						foreach(Image a in variantlist.GetChild(i).GetComponentsInChildren<Image>()){
							a.color = new Color(a.color.r, a.color.g, a.color.b, 1);
						}
						foreach(Text a in variantlist.GetChild(i).GetComponentsInChildren<Text>()){
							a.color = new Color(a.color.r, a.color.g, a.color.b, 1);
						}
					}
				} else {
					variantlist.GetChild (i).gameObject.SetActive (false);
				}
			}
		} else {
			for (int i = 0; i < variantlist.childCount; i++) {
							variantlist.GetChild (i).gameObject.SetActive (false);
			}
		}
	}

	public bool alreadydone(int region = -1, int marketingtype = -1, int variant = -1){
		// Any index of -1 gives false, so calls with -1 that clear a selection are never blocked.
		if (region != -1 && marketingtype != -1 && variant != -1) {
			return GameManager.GameInstance.CompanyProperties.Companymarketing.Any (x => x.region == region && x.marketingindex == marketingtype && x.marketingvariant == variant)||
				GameManager.GameInstance.MarketingOnProggress.Any(x => x.Region == region && x.Marketingindex == marketingtype && x.Variant == variant);
		} else {
			return false;
		}
	}

	public void setselectedvariant(int a = -1){
		variantlist.parent.GetComponent<HorizontalLayoutGroup> ().enabled = false;
		// Picking an already-done variant leaves the current selection and highlight untouched.
		if (!alreadydone (Selectedregion, selectedmarketing, a)) {
			clearselectedvariant (a);
			selectedvariant = a;
			transform.parent.parent.GetComponent<UiMarketing2> ().selectedvariant = a;
			if (a != -1) {
				HideWarning ();
				GameManager.Instance.playsongs (soundtype.click);
			}
		}
	}
	// Update is called once per frame
	void Update () {
	
	}
}

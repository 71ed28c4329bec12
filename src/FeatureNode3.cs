using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One node of UIFeature3's feature tree. The node is named after its feature and sits under its
/// category's group; its own Image is the border, and its "Feature Icon" child is the icon.
/// </summary>
public class FeatureNode3 : MonoBehaviour {
	/// <summary>
	/// The border shown while the node is enabled; Reset puts it back.
	/// </summary>
	public Sprite border;
	public bool selected;

	/// <summary>
	/// Shows this node's feature in the tree's detail panel and marks the node selected. sound is
	/// false when the screen reselects it on opening.
	/// </summary>
	public void setdetail(bool sound) {
		Image icon = null;
		foreach (Image s in GetComponentsInChildren<Image>()) {
			if (s.gameObject.name.Equals ("Feature Icon")) {
				icon = s;
			}
		}
		// The panel clears every selection first, so the mark is set after it.
		GetComponentInParent<UIFeature3> ().setdetail (DataStore.Instance.getFeature (name).FeatureID, border, icon, transform, sound);
		selected = true;
		transform.FindChild ("Selected").gameObject.SetActive (true);
	}

	public void Reset() {
		GetComponent<Image> ().sprite = border;
	}

	public void Changesprite(Sprite sprite) {
		GetComponent<Image> ().sprite = sprite;
	}

	/// <summary>
	/// Shows a newly unlocked feature at full alpha, as UIFeature3 does for available ones.
	/// </summary>
	public void changeenable() {
		foreach (Image s in GetComponentsInChildren<Image>()) {
			s.color = new Color (s.color.r, s.color.g, s.color.b, 255);
		}
	}
}

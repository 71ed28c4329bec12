/*
 * Drives a feature-tree screen. Each node under treeparent is coloured by whether the company owns
 * the feature, can build it, must research it, or cannot use it, and a detail panel is filled for
 * the node the player picks. From the detail panel, selectEmployee opens an employee picker and a
 * tech/usability/aesthetic chart; goDevelopFeature turns the three slider values into a
 * FeatureProggress, and settoolsdone2 charges cash and queues it in GameManager. Focus changes,
 * unlocks and abandoned projects only set pending flags, which OnEnable turns into node animations
 * the next time the screen opens. While the screen is enabled the game is paused with timeScale 0,
 * so zoom, pan and the focus tween run on unscaled time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Screen component whose Transform fields are scene panels that its methods reach through fixed
/// child names.
/// </summary>
public class UIFeature3 : MonoBehaviour {
	/// <summary>
	/// Root of the detail panel; setdetail reaches its parts by name, such as
	/// Content/FeatureDetail/Detail, so renaming those scene objects breaks the lookups.
	/// </summary>
	public Transform detail;
	/// <summary>
	/// Holds one child per featurecategory, named by the enum's ToString, and each of those holds
	/// one node per feature, named by Feature.Name; every per-feature lookup in this class depends
	/// on that two-level naming.
	/// </summary>
	public Transform treeparent;
	public Transform answer;
	/// <summary>
	/// Employee picker; its UIEmployeeResearchSelect2 supplies the chosen employees and their
	/// indexes to goDevelopFeature and settoolsdone2.
	/// </summary>
	public Transform selectemployee;
	public Transform featuretool;

	public Transform nofeature;
	public Transform confirm;
	public Transform warn;

	/// <summary>
	/// Raw slider weights for tech, usability and aesthetic; only their ratios matter, because
	/// updateGraph and goDevelopFeature divide each one by the sum of all three.
	/// </summary>
	float _tech = 5;
	float _usability = 5;
	float _aesthetic = 5;

	/// <summary>
	/// Feature shown in the detail panel; setfocus, selectEmployee, goDevelopFeature, settoolsdone2
	/// and executeabandondproject all act on it.
	/// </summary>
	Feature selectedfeature = null;
	/// <summary>
	/// Per-category node containers used by the disable and enable passes; each entry's feat
	/// transform holds the nodes of its category.
	/// </summary>
	public featuregroup[] featgroup;
	public Sprite disabledfeature;
	/// <summary>
	/// Pending-animation flags: they are set while the screen is closed, and OnEnable consumes and
	/// clears them on the next open.
	/// </summary>
	public bool featuredisable = false;
	public bool featureenable = false;
	public bool featureunlock = false;
	/// <summary>
	/// Features handed to unlockfeature; unlockfeatureanimation animates them on the next enable.
	/// </summary>
	List<Feature> featureunlocklist;

	public float movespeed = 1;
	/// <summary>
	/// Pan direction set by movex and movey; Update applies it every frame unless a focus tween is
	/// running.
	/// </summary>
	Vector2 movement = Vector2.zero;
	public float focustime = 0.5f;
	public float scroolspeed = 2;

	/// <summary>
	/// Border sprite and icon of the node last shown in detail; setdetail stores them.
	/// </summary>
	Sprite selectedBG;
	Image selectedicon;
	public Sprite generic;
	public Sprite chat;
	public Sprite video;
	public Sprite market;
	public Sprite social;
	public Sprite disable;
	public Sprite done;

	/// <summary>
	/// Owned results for the selected feature; selectEmployee reads the first entry to seed the
	/// sliders.
	/// </summary>
	List<FeatureResult> search = new List<FeatureResult>();

	/// <summary>
	/// Value driven by the focus tween; Update copies it into treeparent.localPosition while
	/// golockposition is true.
	/// </summary>
	Vector3 targetposition;
	public bool golockposition = false;

	// Use this for initialization
	void Start () {

	}

	/// <summary>
	/// Builds the tree's first look once. Owned nodes get their score and low-score marker, and
	/// disablefeature greys the foreign categories. Available but unowned features in a usable
	/// category are then brightened, and get a Research badge while research is still needed.
	/// </summary>
	void Awake() {
		featuredisable = false;
		featureenable = false;
		featureunlock = false;

		targetposition = treeparent.transform.localPosition;

		foreach (FeatureResult f in GameManager.GameInstance.CompanyProperties.CompanyFeatures) {
			Feature a = DataStore.Instance.getFeaturebyID (f.featureID);
			// Walks every Image under the owned node; the one named Feature Icon gets a different
			// alpha from the rest.
			foreach (Image s in treeparent.FindChild (a.category.ToString ()).FindChild (a.Name).GetComponentsInChildren<Image>()) {
				if (s.gameObject.name.Equals ("Feature Icon")) {
					s.color = new Color (s.color.r, s.color.g, s.color.b, 255);
				} else {
					s.color = new Color (s.color.r, s.color.g, s.color.b, 127);
				}
					
			}
			treeparent.FindChild (a.category.ToString ()).FindChild (a.Name).FindChild ("Score").gameObject.SetActive (true);
			// The score is shown to one decimal, e.g. 7.46 shows as 7.5.
			treeparent.FindChild (a.category.ToString ()).FindChild (a.Name).FindChild ("Score").FindChild ("Ammount").GetComponent<Text> ().text = "" + Math.Round (f.score, 1);
			// The Low marker is on at 6 or below, so a score of exactly 6 counts as low and 6.01
			// does not.
			treeparent.FindChild (a.category.ToString ()).FindChild (a.Name).FindChild ("Low").gameObject.SetActive (f.score <= 6);
		}
		// Runs after the owned-node pass, so the foreign-category greying overrides it for any
		// owned node in such a category.
		disablefeature ();

		// Selects the available feature IDs that match no owned FeatureResult, i.e. features the
		// company could build but does not have.
		foreach (int f in GameManager.GameInstance.CompanyProperties.AvailableFeatures.Where(x => {
			return GameManager.GameInstance.CompanyProperties.CompanyFeatures.Count <= 0 || 
				GameManager.GameInstance.CompanyProperties.CompanyFeatures.All(d => d.featureID != x);
		})) {
			Feature a = DataStore.Instance.getFeaturebyID (f);
			// A feature is usable when it is generic, matches the company's focus category, or the
			// company has no focus yet (Companytype generic).
			if(a.category == featurecategory.generic || a.category == GameManager.GameInstance.CompanyProperties.Companytype || GameManager.GameInstance.CompanyProperties.Companytype == featurecategory.generic){
				foreach (Image s in treeparent.FindChild (a.category.ToString ()).FindChild (a.Name).GetComponentsInChildren<Image>()) {
					s.color = new Color (s.color.r, s.color.g, s.color.b, 255);
				}
			}
			// The Research badge is shown only while GameManager reports unmet research for the
			// feature.
			if (GameManager.Instance.needresearch (a)) {
				treeparent.FindChild (a.category.ToString ()).FindChild (a.Name).FindChild ("Research").gameObject.SetActive (true);
			} else {
				treeparent.FindChild (a.category.ToString ()).FindChild (a.Name).FindChild ("Research").gameObject.SetActive (false);
			}
		}

	}
	/// <summary>
	/// Commits the company's focus to the selected feature's category, then only queues the greying
	/// of the other categories; disablefeatureanimate draws it on the next OnEnable.
	/// </summary>
	public void setfocus() {
		GameManager.GameInstance.CompanyProperties.Companytype = selectedfeature.category;
		dodisablefeature ();
	}
	/// <summary>
	/// Refreshes the tree each time the screen opens: it clears selection and progress markers,
	/// plays queued animations, redraws owned nodes as done with their scores, updates Research
	/// badges, marks in-progress features, reselects a node and pauses the game.
	/// </summary>
	void OnEnable() {
		clearselected (true);
		// Enable runs before disable and unlock; dodisablefeature clears featureenable and
		// dofeatureanable clears featuredisable, so these two setters never leave both flags set.
		if (featureenable) {
			enablefeatureanimate ();
		}
		if (featuredisable) {
			disablefeatureanimate ();
		}
		if (featureunlock) {
			unlockfeatureanimation ();
		}

		foreach (FeatureResult f in GameManager.GameInstance.CompanyProperties.CompanyFeatures) {
			Feature a = DataStore.Instance.getFeaturebyID (f.featureID);
			foreach (Image s in treeparent.FindChild (a.category.ToString ()).FindChild (a.Name).GetComponentsInChildren<Image>()) {
				s.color = new Color (s.color.r, s.color.g, s.color.b, 255);
			}
			// Owned nodes get the done background on every open, which also covers features
			// finished while the screen was closed.
			treeparent.FindChild (a.category.ToString ()).FindChild (a.Name).FindChild ("BG").GetComponent<Image> ().sprite = done;
			treeparent.FindChild (a.category.ToString ()).FindChild (a.Name).FindChild ("Score").gameObject.SetActive (true);
			treeparent.FindChild (a.category.ToString ()).FindChild (a.Name).FindChild ("Low").gameObject.SetActive (f.score <= 6);
			treeparent.FindChild (a.category.ToString ()).FindChild (a.Name).FindChild ("Score").FindChild ("Ammount").GetComponent<Text> ().text = "" + Math.Round (f.score, 1);
		}

		foreach (int f in GameManager.GameInstance.CompanyProperties.AvailableFeatures.Where(x => {
			return GameManager.GameInstance.CompanyProperties.CompanyFeatures.Count <= 0 || 
				GameManager.GameInstance.CompanyProperties.CompanyFeatures.All(d => d.featureID != x);
		})) {
			Feature a = DataStore.Instance.getFeaturebyID (f);
			if (GameManager.Instance.needresearch (a)) {
				treeparent.FindChild (a.category.ToString ()).FindChild (a.Name).FindChild ("Research").gameObject.SetActive (true);
			} else {
				treeparent.FindChild (a.category.ToString ()).FindChild (a.Name).FindChild ("Research").gameObject.SetActive (false);
			}
		}


		// Runs after clearselected(true) has hidden every Proggress marker, so only features
		// currently in FeatureOnProgress show one.
		foreach (FeatureProggress f in GameManager.GameInstance.FeatureOnProgress) {
			Feature a = DataStore.Instance.getFeaturebyID (f.FeatureID);
			treeparent.FindChild (a.category.ToString ()).FindChild (a.Name).FindChild ("Proggress").gameObject.SetActive (true);
		}

		// With no remembered node, the first child of the generic group is shown, with false
		// passed on to the node.
		if (lastselected == null) {
			setdetail (0,false);
		} else {
			setdetail (lastselected);
		}
		// Freezing timeScale is why the focus tween uses SetUpdate(true) and Update scales zoom by
		// unscaledDeltaTime; OnDisable resumes the game.
		Time.timeScale = 0;
		GameManager.Instance.PauseGame ();
	}
	/// <summary>
	/// Only stores the list; the nodes are animated on the next OnEnable.
	/// </summary>
	public void unlockfeature(List<Feature> featuretounlock) {
		featureunlock = true;
		featureunlocklist = featuretounlock;
	}
	void unlockfeatureanimation() {
		featureunlock = false;
		foreach (Feature a in featureunlocklist) {
			// Same usability rule as in Awake: changeenable is called for generic and in-focus
			// features, and for every feature when the company has no focus.
			if(a.category == featurecategory.generic || a.category == GameManager.GameInstance.CompanyProperties.Companytype || GameManager.GameInstance.CompanyProperties.Companytype == featurecategory.generic){
				treeparent.FindChild (a.category.ToString ()).FindChild (a.Name).GetComponent<FeatureNode3> ().changeenable ();
			}
			if (GameManager.Instance.needresearch (a)) {
				treeparent.FindChild (a.category.ToString ()).FindChild (a.Name).FindChild ("Research").gameObject.SetActive (true);
			} else {
				treeparent.FindChild (a.category.ToString ()).FindChild (a.Name).FindChild ("Research").gameObject.SetActive (false);
			}
		}
	}
	/// <summary>
	/// Greys every node in categories other than generic and the focus category, and does nothing
	/// while the company has no focus. Awake uses it for the static first draw, while
	/// disablefeatureanimate covers the same set through FeatureNode3.
	/// </summary>
	public void disablefeature() {
		if (GameManager.GameInstance.CompanyProperties.Companytype != featurecategory.generic) {
			foreach (featuregroup f in featgroup) {
				if (f.category != featurecategory.generic && f.category != GameManager.GameInstance.CompanyProperties.Companytype) {
					for (int i = 0; i < f.feat.childCount; i++) {
						// The node's own Image takes the disabled sprite before its child images
						// are dimmed.
						f.feat.GetChild (i).GetComponent<Image> ().sprite = disabledfeature;
						foreach (Image s in f.feat.GetChild (i).GetComponentsInChildren<Image>()) {
							if (s.gameObject.name.Equals ("Feature Icon")) {
								s.color = new Color (s.color.r, s.color.g, s.color.b, 255);
							} else {
								s.color = new Color (s.color.r, s.color.g, s.color.b, 127);
							}
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Undoes a focus: resets the nodes of every category except generic and the current focus,
	/// then clears the focus to generic.
	/// </summary>
	public void enablefeatureanimate() {
		foreach (featuregroup f in featgroup) {
			if (f.category != featurecategory.generic && f.category !=  GameManager.GameInstance.CompanyProperties.Companytype ) {
				for (int i = 0; i < f.feat.childCount; i++) {
					f.feat.GetChild (i).GetComponent<FeatureNode3> ().Reset ();
				}
			}
		}
		// Must follow the loop, because the loop's filter reads the old focus category; if the
		// focus were set to generic first, the filter would also reset the old focus category's
		// nodes.
		GameManager.GameInstance.CompanyProperties.Companytype = featurecategory.generic;
		featureenable = false;
	}
	public void disablefeatureanimate() {
		foreach (featuregroup f in featgroup) {
			if (f.category != featurecategory.generic && f.category !=  GameManager.GameInstance.CompanyProperties.Companytype ) {
				for (int i = 0; i < f.feat.childCount; i++) {
					f.feat.GetChild (i).GetComponent<FeatureNode3> ().Changesprite(disabledfeature);
				}
			}
		}
		featuredisable = false;
	}
	/// <summary>
	/// Queues disablefeatureanimate and cancels any pending enable.
	/// </summary>
	public void dodisablefeature() {
		featuredisable = true;
		featureenable = false;
	}
	/// <summary>
	/// Queues the un-focus animation only when the company has a focus but owns no feature in that
	/// category, e.g. a chat focus with no owned chat feature sets featureenable.
	/// </summary>
	public void dofeatureanable() {
		if (GameManager.GameInstance.CompanyProperties.Companytype != featurecategory.generic) {
			if (!GameManager.GameInstance.CompanyProperties.CompanyFeatures.Any (x => {
				return DataStore.Instance.getFeaturebyID (x.featureID).category == GameManager.GameInstance.CompanyProperties.Companytype;
			})) {
				featuredisable = false;
				featureenable = true;
			}
		}
	}

	/// <summary>
	/// Undoes OnEnable's pause, clears selected buttons and restores the normal cursor.
	/// </summary>
	void OnDisable() {
		GameManager.Instance.ResumeGame ();
		GameManager.Instance.deactiveallselectedbutton ();
		Cursor.SetCursor(GameProperties.Instance.customization.normalcursor, new Vector2(21,10), CursorMode.Auto);
	}
	/// <summary>
	/// Node last passed to the detail setter; OnEnable reselects it, so reopening the screen shows
	/// the same feature.
	/// </summary>
	Transform lastselected = null;

	/// <summary>
	/// Shows the node at index a in the generic group, forwarding b to FeatureNode3.setdetail.
	/// </summary>
	void setdetail(int a,bool b = true) {
		treeparent.FindChild ("generic").GetChild (a).GetComponent<FeatureNode3> ().setdetail (b);

	}
	/// <summary>
	/// Centres the tree on a node: the position is scaled by the current zoom, and the tween moves
	/// targetposition to its negation over focustime. For example, zoom 0.5 and position (100,40)
	/// end at (-50,-20). SetUpdate(true) lets the tween run while timeScale is 0.
	/// </summary>
	public void setposition(Vector3 position) {
		golockposition = true;
		position *= treeparent.localScale.x;
		// Starts the tween from where the tree is now, since manual panning may have moved it
		// since the last focus.
		targetposition = treeparent.localPosition;

		DOTween.To (() => targetposition, x => targetposition = x, -position, focustime).SetUpdate (true).OnComplete (movelockend);
	}
	/// <summary>
	/// Hands control back to manual panning in Update.
	/// </summary>
	void movelockend() {
		golockposition = false;
	}
	void setdetail(Transform tra) {
		tra.GetComponent<FeatureNode3> ().setdetail (false);
	}
	string diff;
	/// <summary>
	/// Fills the detail panel for featID in one of four states: locked (neither owned nor
	/// available), research needed, owned, or buildable. Each state sets the score badge, notice
	/// text and action button. It also records last for OnEnable, and the owned state replaces
	/// selectedfeature with the company's copy.
	/// </summary>
	public void setdetail(int featID, Sprite border, Image img, Transform last = null, bool sound = true) {
		detail.FindChild ("Patent").gameObject.SetActive (false);
		Feature feat = DataStore.Instance.getFeaturebyID(featID);
		selectedfeature = feat;
		lastselected = last;
		if (detail != null) {
			clearselected ();
			// The border shows as disabled only when the company has a focus and the feature is
			// neither generic nor in that focus.
			if (GameManager.GameInstance.CompanyProperties.Companytype != feat.category && feat.category != featurecategory.generic && GameManager.GameInstance.CompanyProperties.Companytype != featurecategory.generic) {
				//feature disable
				detail.FindChild ("Content").FindChild ("FeatureDetail").FindChild ("ImageBorder").GetComponent<Image> ().sprite = disable;
			} else {
				//default
				switch (feat.category) {
				case featurecategory.generic:
					detail.FindChild ("Content").FindChild ("FeatureDetail").FindChild ("ImageBorder").GetComponent<Image> ().sprite = generic;
					break;
				case featurecategory.chat:
					detail.FindChild ("Content").FindChild ("FeatureDetail").FindChild ("ImageBorder").GetComponent<Image> ().sprite = chat;
					break;
				case featurecategory.socialmedia:
					detail.FindChild ("Content").FindChild ("FeatureDetail").FindChild ("ImageBorder").GetComponent<Image> ().sprite = social;
					break;
				case featurecategory.paymentgateway:
					detail.FindChild ("Content").FindChild ("FeatureDetail").FindChild ("ImageBorder").GetComponent<Image> ().sprite = market;
					break;
				case featurecategory.video:
					detail.FindChild ("Content").FindChild ("FeatureDetail").FindChild ("ImageBorder").GetComponent<Image> ().sprite = video;
					break;
				}
			}

			detail.FindChild ("Content").FindChild ("FeatureDetail").FindChild ("ImageBorder").FindChild ("Image").GetComponent<Image> ().sprite = img.sprite;
			detail.FindChild ("Content").FindChild ("FeatureDetail").FindChild ("FeatureName").GetComponent<Text> ().text = feat.Name;
			detail.FindChild ("Content").FindChild ("FeatureDetail").FindChild ("FeatureDesc").GetComponent<Text> ().text = feat.description;
			selectedBG = border;
			selectedicon = img;

			// The hint is the largest of the three answer bars, with ties going to T, then U; e.g.
			// T=4, U=4, A=2 gives T.
			if (feat.BarAnswerT >= feat.BarAnswerU && feat.BarAnswerT >= feat.BarAnswerA) {
				detail.FindChild ("Content").FindChild ("FeatureDetail").FindChild ("Hint").FindChild ("Value").GetComponent<Text> ().text = "T";
			} else if (feat.BarAnswerU >= feat.BarAnswerT && feat.BarAnswerU >= feat.BarAnswerA) {
				detail.FindChild ("Content").FindChild ("FeatureDetail").FindChild ("Hint").FindChild ("Value").GetComponent<Text> ().text = "U";
			}else{
				detail.FindChild ("Content").FindChild ("FeatureDetail").FindChild ("Hint").FindChild ("Value").GetComponent<Text> ().text = "A";
			}
			detail.FindChild ("Content").FindChild ("FeatureDetail").FindChild ("Detail").gameObject.SetActive (true);
			detail.FindChild ("Content").FindChild ("FeatureDetail").FindChild ("Notif").gameObject.SetActive (false);
			detail.FindChild ("Content").FindChild ("FeatureDetail").FindChild ("Difficulty").gameObject.SetActive (true);

			detail.FindChild ("Content").FindChild ("FeatureDetail").FindChild ("Detail").FindChild ("DevelopmentCost").FindChild ("Ammount").GetComponent<Text> ().text = "$" + feat.Cost;
			// The difficulty label doubles as the colour key; any label other than the three
			// matched ones gets the Easy colour.
			diff = GameManager.Instance.getdifficulty (feat.Difficulty);
			detail.FindChild ("Content").FindChild ("FeatureDetail").FindChild ("Difficulty").FindChild ("DiffBG").FindChild ("Value").GetComponent<Text> ().text = diff;
			switch (diff) {
			case "Very Hard":
				detail.FindChild ("Content").FindChild ("FeatureDetail").FindChild ("Difficulty").FindChild ("DiffBG").GetComponent<Image> ().color = GameProperties.Instance.VeryHard;
				break;
			case "Hard":
				detail.FindChild ("Content").FindChild ("FeatureDetail").FindChild ("Difficulty").FindChild ("DiffBG").GetComponent<Image> ().color = GameProperties.Instance.Hard;
				break;
			case "Normal":
				detail.FindChild ("Content").FindChild ("FeatureDetail").FindChild ("Difficulty").FindChild ("DiffBG").GetComponent<Image> ().color = GameProperties.Instance.Normal;
				break;
			default:
				detail.FindChild ("Content").FindChild ("FeatureDetail").FindChild ("Difficulty").FindChild ("DiffBG").GetComponent<Image> ().color = GameProperties.Instance.Easy;
				break;
			}
			detail.FindChild ("Content").FindChild ("FeatureDetail").FindChild ("Detail").FindChild ("RecommendedEmployee").FindChild ("Ammount").GetComponent<Text> ().text = "" + feat.RecommendedEmployee;
			detail.FindChild ("Content").FindChild ("FeatureDetail").FindChild ("Detail").FindChild ("MaintenanceCost").FindChild ("Ammount").GetComponent<Text> ().text = "$" + Math.Round( feat.MaintenenceCostPerUserPerMonth,2);
			// developmentTime is multiplied by 6 and shown as days, e.g. 5 shows 30 Days.
			detail.FindChild ("Content").FindChild ("FeatureDetail").FindChild ("Detail").FindChild ("DevelopmentTime").FindChild ("Ammount").GetComponent<Text> ().text = "" + (feat.developmentTime * 6) + " Days";
			if (feat.IncomePerUserPerMonth != 0) {
				// Income is shown as a range from 10% to 100% of the base, e.g. a base of 2 shows
				// $0.2 ~ $2; the owned branch below overwrites this with a score-based figure.
				detail.FindChild ("Content").FindChild ("FeatureDetail").FindChild ("Detail").FindChild ("Income").FindChild ("Ammount").GetComponent<Text> ().text = "$" + Math.Round (feat.IncomePerUserPerMonth * 0.1f, 2) + " ~ $" + Math.Round (feat.IncomePerUserPerMonth, 2);
			} else {
				detail.FindChild ("Content").FindChild ("FeatureDetail").FindChild ("Detail").FindChild ("Income").FindChild ("Ammount").GetComponent<Text> ().text = "$0";
			}


			// Locked means the name is in neither the owned nor the available list; this test
			// comes first, so a locked feature never reaches the research branch.
			if (!GameManager.GameInstance.CompanyProperties.containFeature (feat.Name) && !GameManager.GameInstance.CompanyProperties.containAvailableFeature(feat.Name)) {
				if(sound) GameManager.Instance.playsongs (soundtype.locked);
				// feature locked
				detail.FindChild ("Patent").gameObject.SetActive (false);
				// A locked feature can still be in progress; the notice then stays hidden, and the
				// button offers Abandon only once the revision event is flagged.
				if(GameManager.GameInstance.FeatureOnProgress.Any(x => x.FeatureID == feat.FeatureID)){
					detail.FindChild ("Content").FindChild ("FeatureDetail").FindChild ("Notif").gameObject.SetActive (false);
					if (GameManager.GameInstance.Eventsave.Any (x => x.name == UIName.revision && x.stat)) {
						detail.FindChild ("Content").FindChild ("FeatureDetail").FindChild ("Button").gameObject.SetActive (true);
						detail.FindChild ("Content").FindChild ("FeatureDetail").FindChild ("Button").FindChild ("Text").GetComponent<Text> ().text = "Abandon";
					} else {
						detail.FindChild ("Content").FindChild ("FeatureDetail").FindChild ("Button").gameObject.SetActive (false);
					}
				}else{
					detail.FindChild ("Content").FindChild ("FeatureDetail").FindChild ("Button").gameObject.SetActive (false);
					detail.FindChild ("Content").FindChild ("FeatureDetail").FindChild ("Notif").gameObject.SetActive (true);
					detail.FindChild ("Content").FindChild ("FeatureDetail").FindChild ("Notif").FindChild ("Text").GetComponent<Text> ().text = "Locked";
				}


				detail.FindChild ("Content").FindChild ("FeatureDetail").FindChild ("ImageBorder").FindChild ("Score").gameObject.SetActive (false);
			} else if (GameManager.Instance.needresearch (feat)) {
				if(sound) GameManager.Instance.playsongs (soundtype.click);
				// research requirement not done
				detail.FindChild ("Content").FindChild ("FeatureDetail").FindChild ("Notif").gameObject.SetActive (true);
				detail.FindChild ("Content").FindChild ("FeatureDetail").FindChild ("ImageBorder").FindChild ("Score").gameObject.SetActive (false);
				detail.FindChild ("Content").FindChild ("FeatureDetail").FindChild ("Button").gameObject.SetActive (false);
				string notiftext = "Research Needed :";
				foreach (string res in feat.researchRequirement) {
					// Lists only requirements that are neither finished nor already being
					// researched.
					if (!GameManager.Instance.isResearchinProggress (res) && !GameManager.GameInstance.CompanyProperties.CompanyResearch.Any (x => x.name == res)) {
						notiftext += "\n - "+ res;
					}
				}
				detail.FindChild ("Content").FindChild ("FeatureDetail").FindChild ("Notif").FindChild ("Text").GetComponent<Text> ().text = notiftext;
				setpatent ();
			} else if (GameManager.GameInstance.CompanyProperties.containFeature (feat.Name)) {
				setpatent ();
				if(sound) GameManager.Instance.playsongs (soundtype.click);
				// Swaps in the company's copy of the feature, so later actions use that object
				// rather than the DataStore one.
				selectedfeature = GameManager.GameInstance.CompanyProperties.getFeature (feat.Name);
				float score = GameManager.GameInstance.CompanyProperties.getFeatureScore (feat);
				detail.FindChild ("Content").FindChild ("FeatureDetail").FindChild ("ImageBorder").FindChild ("Score").gameObject.SetActive (true);
				detail.FindChild ("Content").FindChild ("FeatureDetail").FindChild ("ImageBorder").FindChild ("Score").FindChild ("Value").GetComponent<Text> ().text = ""+Math.Round(score,2);
				// Owned income scales the base by the score out of 10, e.g. base 3 and score 8
				// show $2.4.
				detail.FindChild ("Content").FindChild ("FeatureDetail").FindChild ("Detail").FindChild ("Income").FindChild ("Ammount").GetComponent<Text> ().text = "$" + Math.Round (selectedfeature.IncomePerUserPerMonth * score / 10,2);

				// The button then depends on progress: Abandon while in progress with the revision
				// event flagged, Revision when idle with that event flagged, otherwise hidden.
				detail.FindChild ("Content").FindChild ("FeatureDetail").FindChild ("Button").gameObject.SetActive (true);
				if (GameManager.GameInstance.FeatureOnProgress.Any (x => x.FeatureID == feat.FeatureID)) {
					if(GameManager.GameInstance.Eventsave.Any(x => x.name == UIName.revision && x.stat)){
						detail.FindChild ("Content").FindChild ("FeatureDetail").FindChild ("Button").FindChild ("Text").GetComponent<Text> ().text = "Abandon";
						detail.FindChild ("Content").FindChild ("FeatureDetail").FindChild ("Button").gameObject.SetActive (true);
					}else{
						detail.FindChild ("Content").FindChild ("FeatureDetail").FindChild ("Button").gameObject.SetActive (false);
					}
				}else if(GameManager.GameInstance.Eventsave.Any(x => x.name == UIName.revision && x.stat)){
					detail.FindChild ("Content").FindChild ("FeatureDetail").FindChild ("Button").gameObject.SetActive (true);
					detail.FindChild ("Content").FindChild ("FeatureDetail").FindChild ("Button").FindChild ("Text").GetComponent<Text> ().text = "Revision";
				}else{
					detail.FindChild ("Content").FindChild ("FeatureDetail").FindChild ("Button").gameObject.SetActive (false);
				}
			} else {
				// can be researched
				detail.FindChild ("Content").FindChild ("FeatureDetail").FindChild ("ImageBorder").FindChild ("Score").gameObject.SetActive (false);
				setpatent ();
				if(sound) GameManager.Instance.playsongs (soundtype.click);
				detail.FindChild ("Content").FindChild ("FeatureDetail").FindChild ("Button").gameObject.SetActive (true);
				if (GameManager.GameInstance.FeatureOnProgress.Any (x => x.FeatureID == feat.FeatureID)) {
					if(GameManager.GameInstance.Eventsave.Any(x => x.name == UIName.revision && x.stat)){
						detail.FindChild ("Content").FindChild ("FeatureDetail").FindChild ("Button").gameObject.SetActive (true);
						detail.FindChild ("Content").FindChild ("FeatureDetail").FindChild ("Button").FindChild ("Text").GetComponent<Text> ().text = "Abandon";
					}else{
						detail.FindChild ("Content").FindChild ("FeatureDetail").FindChild ("Button").gameObject.SetActive (false);
					}
				}else{
					// Buildable and idle: the button shows the price after the cost multiplier,
					// rounded to whole dollars, e.g. cost 100 at 1.5 shows $150.
					detail.FindChild ("Content").FindChild ("FeatureDetail").FindChild ("Button").FindChild ("Text").GetComponent<Text> ().text = "$"+ Math.Round(feat.Cost * GameManager.GameInstance.Multi.Featurecostmultiplier,0);
				}

				selectedfeature = feat;
			}
		}
	}
	void setpatent() {
	}
	/// <summary>
	/// Handler for the detail button. A feature already in progress goes to the abandon
	/// confirmation. Otherwise, when cash covers the multiplied cost, it opens the employee picker
	/// and primes the answer sliders; when it does not, it shows the warning.
	/// </summary>
	public void selectEmployee() {
		if (GameManager.GameInstance.FeatureOnProgress.Any (x => x.FeatureID == selectedfeature.FeatureID)) {
			abandonproject ();
		} else {
			// Compares against cashtemp; the cash itself is deducted only later, in settoolsdone2.
			if (selectedfeature.Cost * GameManager.GameInstance.Multi.Featurecostmultiplier <= GameManager.Instance.cashtemp) {
				GameManager.Instance.playsongs (soundtype.buttonclick);
				selectemployee.gameObject.SetActive (true);
				selectemployee.GetComponent<UIEmployeeResearchSelect2> ().setDesc (selectedfeature);

				answer.FindChild ("Content").FindChild ("Detail").FindChild ("FeatureName").GetComponent<Text> ().text = selectedfeature.Name.ToUpper();
				answer.FindChild ("Content").FindChild ("Detail").FindChild ("Text").FindChild ("Text").GetComponent<Text> ().text = selectedfeature.description;
				search = GameManager.GameInstance.CompanyProperties.CompanyFeatures.Where (x => x.featureID == selectedfeature.FeatureID).ToList ();

				if (search.Count > 0) {
					// A re-developed feature seeds the sliders from its first saved answer scaled
					// by 1.2, e.g. 5 becomes 6; a new feature starts at an even 5/5/5.
					_tech = search [0].answer [0] * 1.2f;
					_usability = search [0].answer [1] * 1.2f;
					_aesthetic = search [0].answer [2] * 1.2f;
					answer.FindChild ("Content").FindChild ("Stats").FindChild ("TechSlider").FindChild ("Previous Score").GetComponent<Text> ().text = "Previous Score : " + Math.Round(search [0].scoret,1);
					answer.FindChild ("Content").FindChild ("Stats").FindChild ("UsabilitySlider").FindChild ("Previous Score").GetComponent<Text> ().text = "Previous Score : " + Math.Round(search [0].scoreu,1);
					answer.FindChild ("Content").FindChild ("Stats").FindChild ("AestheticSlider").FindChild ("Previous Score").GetComponent<Text> ().text = "Previous Score : " + Math.Round(search [0].scorea,1);

					answer.FindChild ("Content").FindChild ("Stats").FindChild ("TechSlider").FindChild ("Previous Score").gameObject.SetActive (true);
					answer.FindChild ("Content").FindChild ("Stats").FindChild ("UsabilitySlider").FindChild ("Previous Score").gameObject.SetActive (true);
					answer.FindChild ("Content").FindChild ("Stats").FindChild ("AestheticSlider").FindChild ("Previous Score").gameObject.SetActive (true);
				} else {
					_tech = 5;
					_usability = 5;
					_aesthetic = 5;
					answer.FindChild ("Content").FindChild ("Stats").FindChild ("TechSlider").FindChild ("Previous Score").gameObject.SetActive (false);
					answer.FindChild ("Content").FindChild ("Stats").FindChild ("UsabilitySlider").FindChild ("Previous Score").gameObject.SetActive (false);
					answer.FindChild ("Content").FindChild ("Stats").FindChild ("AestheticSlider").FindChild ("Previous Score").gameObject.SetActive (false);
				}

				setTech (_tech);
				setUsability (_usability);
				setAesthetic (_aesthetic);

				answer.FindChild ("Content").FindChild ("Stats").FindChild ("TechSlider").GetComponent<Slider> ().value = _tech;
				answer.FindChild ("Content").FindChild ("Stats").FindChild ("UsabilitySlider").GetComponent<Slider> ().value = _usability;
				answer.FindChild ("Content").FindChild ("Stats").FindChild ("AestheticSlider").GetComponent<Slider> ().value = _aesthetic;
			} else {
				//cash not enough
				warn.gameObject.SetActive (true);
			}
		}
	}
	/// <summary>
	/// Sets one pan axis; Update keeps applying movement every frame until it is set again.
	/// </summary>
	public void movex(int a) {
		movement.x = a;
	}
	public void movey(int a) {
		movement.y = a;
	}
	/// <summary>
	/// Only opens the confirm panel; executeabandondproject does the work.
	/// </summary>
	void abandonproject() {
		confirm.gameObject.SetActive (true);
	}
	/// <summary>
	/// Removes the first progress entry for the selected feature and cancels it, sends a
	/// FeatureAbandon event and saves. It may then queue the un-focus animation before closing the
	/// screen, which resumes the game through OnDisable.
	/// </summary>
	public void executeabandondproject() {
		GameManager.Instance.playsongs (soundtype.locked);
		List<FeatureProggress> temp = GameManager.GameInstance.FeatureOnProgress.Where (x => x.FeatureID == selectedfeature.FeatureID).ToList ();
		// temp.First throws when no entry matches, so this expects a running project for
		// selectedfeature.
		GameManager.GameInstance.FeatureOnProgress.Remove (temp.First ());
		temp.First ().featurecancel ();
		GameManager.Instance.senddata("FeatureAbandon",DataStore.Instance.getFeaturebyID(selectedfeature.FeatureID).Name);
		GameManager.Instance.UpdateProggress ();
		GameManager.Instance.savegame ();
		confirm.gameObject.SetActive (false);
		// Checked after the removal, so a focus with no owned feature left can be cleared on the
		// next open.
		dofeatureanable ();
		gameObject.SetActive (false);
	}
	public void setTech(float a) {
		_tech = a;
		updateGraph ();
	}
	public void setUsability(float a) {
		_usability= a;
		updateGraph ();
	}
	public void setAesthetic(float a) {
		_aesthetic= a;
		updateGraph ();
	}
	/// <summary>
	/// Turns the three weights into shares of their sum: TechChart fills to the tech share and
	/// UsabilityChart to tech plus usability, leaving aesthetic as the remainder. Each share is
	/// labelled Low below 0.25, Medium below 0.45, High below 0.65 and Very High otherwise; e.g.
	/// 5/5/5 gives 0.333 each, all Medium, with fills of 0.333 and 0.667.
	/// </summary>
	void updateGraph() {
		float[] hasil = new float[3];
		// If all three weights are zero, total is zero and the float divisions give NaN.
		float total = _tech + _usability + _aesthetic;
		hasil [0] = _tech / total;
		hasil [1] = _usability / total;
		hasil [2] = _aesthetic / total;

		answer.FindChild ("Content").FindChild ("TechChart").GetComponent<Image> ().fillAmount = hasil [0];
		answer.FindChild ("Content").FindChild ("UsabilityChart").GetComponent<Image> ().fillAmount = hasil [0]+hasil [1];
		if (hasil [0] < 0.25) {
			answer.FindChild ("Content").FindChild ("Stats").FindChild ("TechSlider").FindChild ("SliderAmmount").GetComponent<Text> ().text = "Low";
		}else if(hasil [0] < 0.45){
			answer.FindChild ("Content").FindChild ("Stats").FindChild ("TechSlider").FindChild ("SliderAmmount").GetComponent<Text> ().text = "Medium";
		}else if(hasil [0] < 0.65){
			answer.FindChild ("Content").FindChild ("Stats").FindChild ("TechSlider").FindChild ("SliderAmmount").GetComponent<Text> ().text = "High";
		}else{
			answer.FindChild ("Content").FindChild ("Stats").FindChild ("TechSlider").FindChild ("SliderAmmount").GetComponent<Text> ().text = "Very High";
		}

		if (hasil [1] < 0.25) {
			answer.FindChild ("Content").FindChild ("Stats").FindChild ("UsabilitySlider").FindChild ("SliderAmmount").GetComponent<Text> ().text = "Low";
		}else if(hasil [1] < 0.45){
			answer.FindChild ("Content").FindChild ("Stats").FindChild ("UsabilitySlider").FindChild ("SliderAmmount").GetComponent<Text> ().text = "Medium";
		}else if(hasil [1] < 0.65){
			answer.FindChild ("Content").FindChild ("Stats").FindChild ("UsabilitySlider").FindChild ("SliderAmmount").GetComponent<Text> ().text = "High";
		}else{
			answer.FindChild ("Content").FindChild ("Stats").FindChild ("UsabilitySlider").FindChild ("SliderAmmount").GetComponent<Text> ().text = "Very High";
		}

		if (hasil [2] < 0.25) {
			answer.FindChild ("Content").FindChild ("Stats").FindChild ("AestheticSlider").FindChild ("SliderAmmount").GetComponent<Text> ().text = "Low";
		}else if(hasil [2] < 0.45){
			answer.FindChild ("Content").FindChild ("Stats").FindChild ("AestheticSlider").FindChild ("SliderAmmount").GetComponent<Text> ().text = "Medium";
		}else if(hasil [2] < 0.65){
			answer.FindChild ("Content").FindChild ("Stats").FindChild ("AestheticSlider").FindChild ("SliderAmmount").GetComponent<Text> ().text = "High";
		}else{
			answer.FindChild ("Content").FindChild ("Stats").FindChild ("AestheticSlider").FindChild ("SliderAmmount").GetComponent<Text> ().text = "Very High";
		}
	}
	/// <summary>
	/// Scales the three weights to shares of 10 for the progress record, e.g. 6/3/1 stays 6/3/1 and
	/// 5/5/5 becomes about 3.33 each.
	/// </summary>
	public void goDevelopFeature() {
		GameManager.Instance.senddata("FeatureBegin",DataStore.Instance.getFeaturebyID(selectedfeature.FeatureID).Name);
		float[] hasil = new float[3];
		float total = _tech + _usability + _aesthetic;
		hasil [0] = _tech / total * 10;
		hasil [1] = _usability / total * 10;
		hasil [2] = _aesthetic / total * 10;

		settoolsdone2 (new FeatureProggress (selectedfeature.FeatureID,selectemployee.GetComponent<UIEmployeeResearchSelect2> ().GetSelectedEmployee(),hasil));

	}
	/// <summary>
	/// Refuses a non-generic feature while the company has no focus, showing the nofeature panel
	/// with no charge. Otherwise it charges the multiplied cost, marks the chosen employees busy,
	/// queues the progress, saves and closes every panel of this screen.
	/// </summary>
	public void settoolsdone2(FeatureProggress progress){
		if (GameManager.GameInstance.CompanyProperties.Companytype == featurecategory.generic && selectedfeature.category != featurecategory.generic) {
			nofeature.gameObject.SetActive (true);
			GameManager.Instance.playsongs (soundtype.locked);
		} else {
			GameManager.Instance.playsongs (soundtype.cashout);
			GameManager.Instance.Addcash (-selectedfeature.Cost * (GameManager.GameInstance.Multi.Featurecostmultiplier));
			foreach(int i in selectemployee.GetComponent<UIEmployeeResearchSelect2>().GetSelectedEmployeeindex()) {
				// The indexes come from the picker and address CompanyProperties.Employees
				// directly.
				GameManager.GameInstance.CompanyProperties.Employees [i].Available = false;
				GameManager.GameInstance.CompanyProperties.Employees [i].Activity = "Working On Development";
			}
			updateGraph ();
			// Added before UpdateProggress and savegame, so both see the new project.
			GameManager.GameInstance.FeatureOnProgress.Add (progress);
			GameManager.Instance.UpdateProggress ();
			GameManager.Instance.savegame ();
			featuretool.gameObject.SetActive (false);
			answer.parent.gameObject.SetActive (false);
			selectemployee.gameObject.SetActive (false);
			// Closing this object triggers OnDisable, which resumes the game.
			gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Clears the selection on every node two levels below treeparent; each such node must have a
	/// FeatureNode3 and a Selected child. With proggress true it also hides every Proggress marker,
	/// and OnEnable then re-shows them for running projects.
	/// </summary>
	void clearselected(bool proggress = false) {
		if (treeparent != null) {
			for (int j = 0; j < treeparent.childCount; j++) {
				for (int i = 0; i < treeparent.GetChild (j).childCount; i++) {
					treeparent.GetChild (j).GetChild (i).GetComponent<FeatureNode3> ().selected = false;
					treeparent.GetChild (j).GetChild (i).FindChild ("Selected").gameObject.SetActive (false);
					if (proggress) {
						treeparent.GetChild (j).GetChild (i).FindChild ("Proggress").gameObject.SetActive (false);
					}
				}
			}
		}
	}

	// Update is called once per frame
	void Update () {
		// Zoom is allowed only while none of the picker, answer or tool panels is open over the
		// tree.
		if (gameObject.activeSelf && !selectemployee.gameObject.activeSelf && !answer.parent.gameObject.activeSelf && !featuretool.gameObject.activeSelf) {
			float scrool = Input.GetAxis ("Mouse ScrollWheel");
			if (scrool < 0) {
				// Each scroll frame changes the scale by unscaledDeltaTime times scroolspeed,
				// because timeScale is 0 while this screen is open.
				treeparent.localScale = new Vector3 (treeparent.localScale.x - Time.unscaledDeltaTime * scroolspeed, treeparent.localScale.y - Time.unscaledDeltaTime * scroolspeed, treeparent.localScale.z);
			} else if (scrool > 0) {
				treeparent.localScale = new Vector3 (treeparent.localScale.x + Time.unscaledDeltaTime * scroolspeed, treeparent.localScale.y + Time.unscaledDeltaTime * scroolspeed, treeparent.localScale.z);
			}
			// Keeps the zoom between 0.5 and 1 on both axes, e.g. 1.03 becomes 1.
			treeparent.localScale = new Vector3 (Mathf.Clamp (treeparent.localScale.x, 0.5f, 1), Mathf.Clamp (treeparent.localScale.y, 0.5f, 1), treeparent.localScale.z);
		}
		// During a focus tween the position follows targetposition and manual panning is ignored.
		if (golockposition) {
			treeparent.localPosition = targetposition;
		} else {
			// Panning moves the world position opposite to movement by movespeed per frame,
			// without scaling by frame time.
			treeparent.position = new Vector3 (treeparent.position.x - movement.x * movespeed, treeparent.position.y - movement.y * movespeed, treeparent.position.z);
		}
	}
}

/*
 * Moves one worker sprite along spline paths, with Status choosing which RouteManager path the
 * splineMove component follows, and the Animator's State and Mode integers plus a mirrored
 * localScale keeping the sprite in step. seekpath moves Status along (fired to disposed, vacation
 * to hidden, Walking to goToWork), while setroute and Working2 set a path directly for a route
 * type or desk. FloorEvent triggers call wait, setPath, setEmoticon and setspeed as the worker
 * crosses them. Beam, set by hide, stops both the facing logic in Update and the emoticons from
 * Spawn. The RouteManager is found by tag in Start, and methods that index route rely on it.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class EmployeeBehavior : MonoBehaviour {
	public Animator anim;
	private SWS.splineMove smove;
	private float walkcounter = 100;
	private RouteManager route;
	public stats status;
	public stats Status{get{return status;}set{status=value;}}

	public Transform spawnobject;
	public Transform Emoticon;
	public float spawndelay;

	private float spawntime;
	public int employeenumber;
	public bool fired;
	private bool beam;
  private bool beam2;
	public bool isbadmood;
	public bool isverybadmood;
	private routetype currentroute;

	private bool donework;
	public bool Donework{get{return donework;}set{donework=value;}}
	public bool Beam2{get{return beam2;}set{beam2=value;}}

	private int walkroll;

	public EmployeeBehavior Current{
		get{
			return this;
		}
	}

	// Use this for initialization
	void Awake () {
		anim = GetComponent<Animator> ();
		smove = GetComponent<SWS.splineMove> ();
		smove.waittime = 0;
	}

	void Start(){
		seekroute ();
		StartCoroutine (Spawn());
	}

	public void reskin(string skin){
		GetComponent<ReSkinAnimation> ().spriteSheetName = skin;
	}

	public void reskin(Sprite skin){
		GetComponent<ReSkinAnimation> ().spriteSheetName = skin.texture.name;
	}

	public void setoffset(int a){
		GetComponent<OrderManager> ().offset = a;
	}

	public void seekroute(){
		route = GameObject.FindGameObjectWithTag ("RouteManager").GetComponent<RouteManager>();
	}

	public void setPath(SWS.PathManager path){
		smove.SetPath (path);
	}

	public void setEmoticon(emot Emot){
		Emoticon.GetComponent<EmoticonScript2> ().nextemot = Emot;
	}

	IEnumerator showemoticon(){
		yield return new WaitForSeconds (4);
	}

	public void setspeed(float a){
		smove.ChangeSpeed (a);
	}

	public void seekpath(){
		if (route == null) {
			seekroute ();

		}
		// Clamped as in setroute, so employee numbers past the desk count share the last desk.
		int a = Mathf.Clamp (employeenumber, 0, route.mode.Length - 1);
		// A fired worker who is not on its desk's working route is sent out at once and marked
		// disposed, whatever Status holds; one already on that route falls through to the switch
		// instead.
		if (fired && Status != stats.disposed && smove.pathContainer != route.WorkingRoute[a]) {
			anim.SetInteger ("State", 1);
			smove.SetPath (route.ExitRoute);
			Status = stats.disposed;

		} else {



			// Each case sets a path for Status, and for fired and vacation it also sets the Status
			// the next call acts on: fired leaves by ExitRoute and becomes disposed, so the
			// following call disposes the object; vacation leaves and becomes hidden, so the
			// following call uses HiddenRoute.
			switch (Status) {
			case stats.none:	
				anim.SetInteger ("State", 0);
				break;
			case stats.fired:
				anim.SetInteger ("State", 1);
				smove.SetPath (route.ExitRoute);
				Status = stats.disposed;
				break;

			case stats.vacation:
				anim.SetInteger ("State", 1);
				smove.SetPath (route.ExitRoute);
				Status = stats.hidden;
				break;

			case stats.disposed:
				GameManager.Instance.disposeEmployee (gameObject);
				break;

			case stats.goToWork:
				anim.SetInteger ("State", 1);
				smove.SetPath (route.WorkingRoute [a]);
				break;

			case stats.goToWalk:
				anim.SetInteger ("State", 1);
				smove.SetPath (route.ExitWorkingRoute [a]);
				break;

			case stats.Walking:
				anim.SetInteger ("State", 1);
				// Random.Range on ints excludes the top, so walkroll runs from 0 to walkcounter-1;
				// starting at 100, another walk has a 30 in 100 chance, then 30 in 250, then 30 in
				// 625, since each walk multiplies walkcounter by 2.5 and nothing in this class
				// lowers it.
				walkroll = Random.Range (0, (int)walkcounter);
				if (walkroll  < 30) {
					smove.SetPath (route.WalkingRoute [Random.Range (0, route.WalkingRoute.Length)]);
					walkcounter *= 2.5f;
				} else {
					Status = stats.goToWork;
					smove.SetPath(route.WorkingRoute[a]);
				}

				break;

			case stats.hidden:
				smove.SetPath (route.HiddenRoute);
				break;
			}
		}

	}

  /// <summary>
  /// Ignored for workers on vacation or fired, so a wait trigger does not halt them; otherwise it
  /// pauses the spline until goWait resumes it.
  /// </summary>
  public void wait(int delay){
	if(Status==stats.vacation || Status==stats.fired)return;
    smove.Pause(0);
    anim.SetInteger("State", 0);
    temp = StartCoroutine(goWait(delay));

  }

	private Coroutine temp;
  IEnumerator goWait(int delay){
		if (Status == stats.vacation || Status == stats.fired) {
			yield break;
		}
		yield return new WaitForSeconds (delay);

		anim.SetInteger ("State", 1);
		smove.Resume ();
	}

	/// <summary>
	/// True only when Status is work and the worker is on its desk's work path; with no path it
	/// also returns true, which keeps Update from reading waypoints of a null path.
	/// </summary>
	public bool isWorking(){
		int a = Mathf.Clamp(employeenumber, 0, route.mode.Length - 1);
		if (smove.pathContainer != null) {
			return Status == stats.work && smove.pathContainer == route.work [a];
		} else {
			return true;
		}
	}

	public void Working2(){
		donework = false;
		int a = Mathf.Clamp (employeenumber, 0, route.mode.Length - 1);
		// Desk mode 0 gives Mode 1 mirrored, 1 gives Mode 0 mirrored, 2 gives Mode 0 and 3 gives
		// Mode 1 unmirrored; any other value leaves both alone but still sets the path and starts
		// the timer.
		switch (route.mode [a]) {
		case 0:
			anim.SetInteger ("State", 2);
			anim.SetInteger ("Mode", 1);
			transform.localScale = new Vector3 (-1, 1, 1);
			break;
		case 1:
			anim.SetInteger ("State", 2);
			anim.SetInteger ("Mode", 0);
			transform.localScale = new Vector3 (-1, 1, 1);
			break;
		case 2:
			anim.SetInteger ("State", 2);
			anim.SetInteger ("Mode", 0);
			transform.localScale = new Vector3 (1,1,  1);
			break;
		case 3:
			anim.SetInteger ("State", 2);
			anim.SetInteger ("Mode", 1);
			transform.localScale = new Vector3 (1,1,  1);
			break;
		}
		smove.SetPath (route.work[a]);
		setoffset (18);
		StartCoroutine (Work2 ());
	}

	IEnumerator Work2(){
		// Int Random.Range excludes the top, so the session lasts 30 to 34 whole seconds.
		yield return new WaitForSeconds (Random.Range(30,35));
		setoffset (0);
		donework = true;
	}


	void OnMouseUp(){
		Debug.Log ("wuzza");
	}

	public void setroute(routetype RouteType){
		int a = Mathf.Clamp (employeenumber, 0, route.mode.Length - 1);
		anim.SetInteger ("State", 1);


		if (route == null) {
			seekroute ();
		}
		switch (RouteType) {
		case routetype.walk:
			smove.SetPath(route.WalkingRoute[Random.Range(0, route.WalkingRoute.Length)]);
			break;
		case routetype.gowork:
			smove.SetPath (route.WorkingRoute[a]);
			break;
		case routetype.enter:
			beam = false;
			GetComponent<SpriteRenderer> ().sortingLayerName = "Default";
			smove.SetPath (route.EnterRoute);
			break;
		case routetype.exit:
			beam = false;
			anim.SetTrigger("beam");
			anim.SetInteger("State",3);
			GetComponent<SpriteRenderer> ().sortingLayerName = "beam";
			break;
		case routetype.exitwork:
			smove.SetPath (route.ExitWorkingRoute[a]);
			break;
		case routetype.hidden:
			hide ();
			break;
		case routetype.work:
			smove.SetPath (route.work[a]);
			break;
		// Places the worker at the spawn point's first child, tweens it 50 units down over 3
		// seconds and then runs donemove; beam2 stays false until beamdone sets it.
		case routetype.appear:
			GetComponent<SpriteRenderer> ().sortingLayerName = "beam";
			transform.FindChild ("Beam").GetComponent<SpriteRenderer>().sortingLayerName ="beam";
			transform.FindChild ("Beam").GetComponent<SpriteRenderer>().sortingOrder =1;
			setoffset (0);
			transform.position = GameManager.Instance.SpawnPoint.GetChild (0).position;
			anim.SetInteger("State",4);
			transform.DOMove(new Vector3(transform.position.x, transform.position.y-50,transform.position.z), 3).OnComplete(donemove);
			beam2 = false;
			anim.SetBool("beam2",beam2);
			break;
		}

	}
	public bool Beam{get{return beam;}set{beam = value;}}

	public void beammove(){
		GameManager.Instance.playsongs (soundtype.beam);
		transform.DOMove(new Vector3(transform.position.x, transform.position.y+50,transform.position.z), 3).OnComplete(hide);
	}

	/// <summary>
	/// Sets Beam, which stops Update's facing logic and the emoticons in Spawn, and pushes the
	/// sprite far back with offset -10000 and the Beam child's order -20000.
	/// </summary>
	public void hide(){
		Beam = true;
		GetComponent<SpriteRenderer> ().sortingLayerName = "Default";
		transform.FindChild ("Beam").GetComponent<SpriteRenderer>().sortingLayerName ="Default";
		transform.FindChild ("Beam").GetComponent<SpriteRenderer>().sortingOrder =-20000;
		setoffset (-10000);
	}

	void donemove(){
		anim.SetInteger("State",5);
		anim.SetTrigger("beam");
		GameManager.Instance.playsongs (soundtype.beam);
	}
  public void beamdone(){
    beam2 = true;
    anim.SetBool("beam2", beam2);
  }
	/// <summary>
	/// True when the current waypoint is the last one; for a 5-point path that means currentPoint
	/// 4.
	/// </summary>
	public bool finishwalk(){
		if (smove == null) {
			smove = GetComponent<SWS.splineMove> ();
		}
		if (smove.currentPoint == smove.pathContainer.waypoints.Length - 1) {
			return true;
		} else {
			return false;
		}
	}

	public void seekroute2(){
		smove.SetPath (route.WalkingRoute[Random.Range(0, route.WalkingRoute.Length)]);
	}

	public void fire2(){
    // Stops a pending goWait so it cannot later resume the spline or reset State after firing;
    // Resume undoes a wait already in progress.
    if(temp!=null) StopCoroutine(temp);
		smove.Resume ();
		anim.SetInteger ("State", 1);
		Status = stats.fired;
		fired = true;
		if (GetComponent<EmployeeClickEvent>() != null) {
			GetComponent<EmployeeClickEvent> ().clickable = false;
		}
	}

	public void sendvacation2(){
    if(temp!=null){
        Debug.Log("stoppped");
        StopCoroutine(temp);
        smove.Resume();
    }
		anim.SetInteger ("State", 1);
		Status = stats.vacation;
		// Resumed, as in fire2, so a walk held by a trigger goes on and ends.
		smove.Resume ();
	}



	IEnumerator Spawn(){
		while (true) {
			// Int Random.Range(1,4) adds 1, 2 or 3 seconds; with spawndelay 5, each gap is 6 to 8
			// seconds.
			yield return new WaitForSeconds (spawndelay+Random.Range(1,4));
			if (!Beam) {
				Emoticon.GetComponent<EmoticonAnimation2> ().begin ();
				Emoticon.GetComponent<EmoticonScript2> ().begin ();
			}
		}

	}
	public routetype Currentroute{get{return currentroute;}set{currentroute=value;}}

	void Update(){
		
		// Unless Beam is set or the worker is at work, turns the sprite toward the current
		// waypoint: the x test picks the localScale sign, and the y test picks Mode 0 when the
		// waypoint is above, otherwise Mode 1 with the sign flipped again.
		if (!Beam) {
			if (!smove.tes && smove.pathContainer != null && !isWorking ()) {
				if (smove.pathContainer.waypoints.Length >smove.currentPoint && transform.position.x < smove.pathContainer.waypoints [smove.currentPoint].position.x ) {
					transform.localScale = new Vector3 (1f, 1f, 1f);
					if (smove.pathContainer.waypoints.Length >smove.currentPoint && transform.position.y < smove.pathContainer.waypoints [smove.currentPoint].position.y ) {
						anim.SetInteger ("Mode", 0);
					} else {
						anim.SetInteger ("Mode", 1);
						transform.localScale = new Vector3 (-1f, 1f, 1f);
					}

				} else if(smove.pathContainer.waypoints.Length >smove.currentPoint && transform.position.x > smove.pathContainer.waypoints [smove.currentPoint].position.x) {
					transform.localScale = new Vector3 (-1f, 1f, 1f);
					if (smove.pathContainer.waypoints.Length >smove.currentPoint && transform.position.y < smove.pathContainer.waypoints [smove.currentPoint].position.y ) {
						anim.SetInteger ("Mode", 0);
					} else {
						anim.SetInteger ("Mode", 1);
						transform.localScale = new Vector3 (1f, 1f, 1f);
					}

				

				}
			}else if(!isWorking()){


				// Same tests with every localScale sign reversed, reached when smove.tes is set; a
				// null path makes isWorking true, so this branch never indexes it.
				if (smove.pathContainer.waypoints.Length >smove.currentPoint && transform.position.x < smove.pathContainer.waypoints [smove.currentPoint].position.x ) {
					transform.localScale = new Vector3 (-1f, 1f, 1f);
					if (smove.pathContainer.waypoints.Length >smove.currentPoint && transform.position.y < smove.pathContainer.waypoints [smove.currentPoint].position.y ) {
						anim.SetInteger ("Mode", 0);
					} else {
						anim.SetInteger ("Mode", 1);
						transform.localScale = new Vector3 (1f, 1f, 1f);
					}

				} else if(smove.pathContainer.waypoints.Length >smove.currentPoint && transform.position.x > smove.pathContainer.waypoints [smove.currentPoint].position.x) {
					transform.localScale = new Vector3 (1f, 1f, 1f);
					if (smove.pathContainer.waypoints.Length >smove.currentPoint && transform.position.y < smove.pathContainer.waypoints [smove.currentPoint].position.y ) {
						anim.SetInteger ("Mode", 0);

					} else {
						anim.SetInteger ("Mode", 1);
						transform.localScale = new Vector3 (-1f, 1f, 1f);
					}

				}
			}
		}
	}

}

using UnityEngine;
using NodeCanvas;
using NodeCanvas.Framework;
using ParadoxNotion.Design;

//This is an example of an observable property that can be bind to a BBParameter.
public class DataBindExample : MonoBehaviour {

    [SerializeField]
    private float _myFloat;

    //A public property that is observable (TM) from a Parameter variable (BoundParameter)
    public float myFloat{ //property to bind from Behaviour trees
		get {return _myFloat;}
		// Every set is logged.
		set { _myFloat = value; Debug.Log("Property value set to: " + value ); }
	}

    private float timer = 0;

    //an example action returning running and success
    public Status WaitAction(float waitTime){

        // Returns Running until the time has passed, then resets so the action can run again.
        if ( timer >= waitTime ){
			timer = 0;
			return Status.Success;
		}

		timer += Time.deltaTime;
		return Status.Running;
	}
}

/*
 * Repeatedly sets an Animator integer parameter to a random value in the index range, waiting a
 * random delay between changes, once Start finds both ranges valid.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class RandomAnimationHelper : MonoBehaviour {
    public int           minimumindex;
    public int           maximumindex;
    public float         minimumdelay;
    public float         maximumdelay;
    public string        parametername;
    private Animator anim;

    // Use this for initialization
    private void Awake() {
        anim = GetComponent<Animator>();
    }

    private void Start() {
        // Equal bounds also fail these checks, so no coroutine starts and a warning is logged
        // instead.
        if (minimumindex < maximumindex) {
            if (maximumdelay > minimumdelay) {
                // Integer Random.Range excludes its upper bound, hence the +1; bounds 2 and 4 give
                // 2, 3 or 4.
                StartCoroutine(
                    random(Random.Range(minimumdelay, maximumdelay), Random.Range(minimumindex, maximumindex + 1)));
            }
            else {
                Debug.LogWarning("Maximum Delay < Minimum Delay");
            }
        }
        else {
            Debug.LogWarning("Maximum Index < Minimum Index");
        }
    }

    IEnumerator random(float delay, int index) {
        // The value is set before the wait, so the first choice applies at once.
        anim.SetInteger(parametername, index);
        yield return new WaitForSeconds(delay);
        // Each pass starts a new coroutine instead of looping, so the chain runs until the object
        // is deactivated or destroyed.
        StartCoroutine(random(Random.Range(minimumdelay, maximumdelay), Random.Range(minimumindex, maximumindex + 1)));
    }

    // Update is called once per frame
    private void Update() {
    }
}

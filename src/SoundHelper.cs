/*
 * Plays the chosen clip through GameManager on enable when playsoundonenable is set, and whenever
 * playsound is called.
 */
using UnityEngine;

public class SoundHelper : MonoBehaviour {

    public bool playsoundonenable;
    public soundtype clip;
	void Start () {
	
	}

    void OnEnable()
    {
        if (playsoundonenable)
            GameManager.Instance.playsongs(clip);
    }

    public void playsound()
    {
        GameManager.Instance.playsongs(clip);
    }
	
	// Update is called once per frame
	void Update () {
	}
}

using DG.Tweening;
using UnityEngine;

public class RotationAnimation : MonoBehaviour {
    // Use this for initialization
    void Start () {
        beginrotate();
    }

    // Update is called once per frame
    void Update () {
    }
    /// <summary>
    /// Spins around z ignoring Time.timeScale, about 100 degrees per second on average, and
    /// restarts itself when done.
    /// </summary>
    void beginrotate()
    {
        transform.DORotate(new Vector3(0, 0, float.MaxValue), float.MaxValue / 100f, RotateMode.FastBeyond360).SetUpdate(true).OnComplete(beginrotate);
    }
}

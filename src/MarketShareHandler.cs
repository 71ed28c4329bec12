/*
 * Keeps the last MarketShareHandler to run Awake in a static Instance, which stays null until some
 * Awake has run.
 */
using UnityEngine;

public class MarketShareHandler : MonoBehaviour {

    private static MarketShareHandler _marketsharehandler;

    public static MarketShareHandler Instance
    {
        get
        {
            return _marketsharehandler;
        }
    }

    void Awake() {
        _marketsharehandler = this;
    }
}

// Stand-in for the Flurry analytics SDK: nothing is sent, each call is logged through Debug.Log.
using System.Collections.Generic;
using UnityEngine;

public static class FlurryPlugin {
    public static void logEvent(string _eventName, Dictionary<string, string> _parameters) {
        List<string> _pairs = new List<string>();
        foreach (KeyValuePair<string, string> _pair in _parameters) {
            _pairs.Add(_pair.Key + ": " + _pair.Value);
        }
        Debug.Log("[Flurry] logEvent " + _eventName + " {" + string.Join(", ", _pairs) + "}");
    }

    public static void onEndSession() {
        Debug.Log("[Flurry] onEndSession");
    }
}

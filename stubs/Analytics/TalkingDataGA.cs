// Stand-in for the TalkingData game analytics SDK: nothing is sent, each call is logged through Debug.Log.
using UnityEngine;

public static class TalkingDataGA {
    public static void OnEnd() {
        Debug.Log("[TalkingData] OnEnd");
    }
}

using UnityEngine;

/// <summary>
/// A path: its child transforms are the waypoints, in order.
/// </summary>
public class PathScript : MonoBehaviour {
    /// <summary>
    /// Waypoints no higher than this above the path (local y) lie on the ground.
    /// </summary>
    public float groundHeight = 0.5f;

    public int Count() {
        return transform.childCount;
    }

    public Vector3 getWay(int _index) {
        return transform.GetChild(_index).position;
    }

    public Transform getTransation(int _index) {
        return transform.GetChild(_index);
    }

    public bool isInGround(int _index) {
        return transform.GetChild(_index).localPosition.y <= groundHeight;
    }
}

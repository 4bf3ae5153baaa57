using UnityEngine;

/// <summary>
/// The three paths of a map box and their end states (ActorPointScript.endOfPath; null gives 0, 1, 2).
/// </summary>
public class PathData : MonoBehaviour {
    public GameObject map;
    public PathScript p0;
    public PathScript p1;
    public PathScript p2;
    public int[] endState;
}

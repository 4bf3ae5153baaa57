using UnityEngine;

/// <summary>
/// One map box of the room: its paths (the PathData beside it), the layer its coins go into, and
/// whether jumping is locked in it.
/// </summary>
public class Map : MonoBehaviour {
    public Transform objectLayer;
    public bool LockJump = false;

    public PathData GetPathData() {
        return GetComponent<PathData>();
    }
}

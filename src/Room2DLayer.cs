using UnityEngine;

/// <summary>
/// The room's HUD. A run starts with the room, so the run state is reset and the page flag set to
/// the game room (AndroidBackButton reads it).
/// </summary>
public class Room2DLayer : MonoBehaviour {
    private static Room2DLayer _identity = null;

    public SkillBoxScript xchangeBox;
    public SkillBoxScript magnetBox;
    public PauseGameBox pauseGameBox;

    public static Room2DLayer identity() {
        return _identity;
    }

    void Awake() {
        _identity = this;
        GameData.Init();
        GameData.CurrentPageFlag = (int)GameData.PageFlag.GameRoom;
    }
}

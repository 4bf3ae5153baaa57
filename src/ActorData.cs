/**
 * 已拥有的角色 (an owned actor)
 */
[System.Serializable]
public class ActorData {
    public int level;
}

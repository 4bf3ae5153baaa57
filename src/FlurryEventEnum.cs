/// <summary>
/// Flurry event names; each is logged by its ToString().
/// </summary>
public enum FlurryEventEnum {
    START_ROOM
}

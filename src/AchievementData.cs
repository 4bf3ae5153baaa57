/**
 * 成就 (one achievement's progress); finish and geted are 1 for yes.
 */
[System.Serializable]
public class AchievementData {
    public int count;
    public int finish;
    public int geted;
}

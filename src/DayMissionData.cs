/**
 * 每日任务 (the day mission of one slot); id -1 means none is assigned, finish and geted are 1 for yes.
 */
[System.Serializable]
public class DayMissionData {
    public int id = -1;
    public int count;
    public int finish;
    public int geted;
}

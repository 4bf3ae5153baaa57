/**
 * 任务表 (mission tables), indexed by question id: 10 month questions and 10 day questions.
 */
public static class MissionController {
    // Gift shown for each month mission.
    public static int[] missionGift = new int[]{ 100, 100, 200, 200, 300, 300, 400, 400, 500, 500 };

    // Target count of each day mission.
    public static int[] DayMissionMaxValue = new int[]{ 1, 3, 5, 10, 20, 1, 3, 5, 10, 20 };
}

using UnityEngine;

/**
 * 成就 列表 (the achievement list); counts the finished achievements for achievement 26.
 */
public class AnchievScrollView : CameraAdjustGUIElementSize {
    // Column 0: the achievement ids AchievController handles.
    public static string[,] anchiev = new string[,]{
        {"0"}, {"1"}, {"2"}, {"3"}, {"4"}, {"5"}, {"6"}, {"7"}, {"8"}, {"9"},
        {"10"}, {"11"}, {"12"}, {"13"}, {"14"}, {"15"}, {"16"}, {"17"}, {"18"}, {"19"},
        {"20"}, {"21"}, {"22"}, {"23"}, {"24"}, {"25"}, {"26"},
    };

    public AchievController achievController;
    public int finishOfAchi;

    // Counted each time the list is shown.
    void OnEnable(){
        CountFinishOfAchi();
    }

    /// <summary>
    /// Counts the finished achievements other than 26, which counts the others.
    /// </summary>
    [ContextMenu("CountFinishOfAchi")]
    public void CountFinishOfAchi(){
        int _count = 0;
        for( int i=0; i<anchiev.GetLength(0); i++ ){
            int _id = int.Parse( anchiev[i, 0] );
            if( _id != 26 && achievController.GetAchievData( _id ) && achievController.finish ){
                _count += 1;
            }
        }
        finishOfAchi = _count;
    }
}

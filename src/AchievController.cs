/*
 * Turns stored achievement records into display state held in public fields: a progress counter, a
 * completion fraction, a progress text, and finish and geted flags. Each call overwrites these
 * fields. GetAchievData reads a record from PlayerPref and maps paired achievements onto a shared
 * counter through GetAchieveId. It then hands the count to GetAchievProcess, which clamps it to
 * that achievement's target and fills the fields. Callers read processTxt, time, process, finish
 * and geted right after a call, before the next call replaces them. HasGift walks the ids listed
 * in AnchievScrollView.anchiev to find one that is finished without geted, and the remaining
 * methods forward progress and completion updates to the stored data.
 */
using UnityEngine;

public class AchievController : MonoBehaviour
{
    /// <summary>
    /// When assigned, case 26 of GetAchievProcess casts this to AnchievScrollView and reads its
    /// finishOfAchi as the progress count, so the assigned object must actually be an
    /// AnchievScrollView.
    /// </summary>
    public CameraAdjustGUIElementSize _MainAnchievScrollView;

    /// <summary>
    /// Filled lazily from PlayerPref.identity() by every public method that touches stored data, so
    /// it can be left unassigned in the inspector.
    /// </summary>
    public PlayerPref playerPref;

    public string processTxt = string.Empty;
    /// <summary>
    /// Progress count. It is both the input GetAchievProcess reads and, after that call, the value
    /// clamped to the achievement's target.
    /// </summary>
    public int time;
    /// <summary>
    /// Completion fraction, always between 0 and 1 after GetAchievProcess.
    /// </summary>
    public float process = 0;
    /// <summary>
    /// GetAchievProcess can set this to true when progress reaches 1, but it clears it only for
    /// unknown ids.
    /// </summary>
    public bool finish = false;
    /// <summary>
    /// Copied from the stored geted flag; HasGift treats finish without geted as a pending gift.
    /// </summary>
    public bool geted = false;

    /// <summary>
    /// Loads achievement _id and evaluates its progress, returning false when GetAchievProcess has
    /// no case for the id. For a paired id, finish and geted still come from the id's own record,
    /// while the count comes from the partner record. For example, id 1 shows the count stored
    /// under id 0, measured against id 1's own target of 1000.
    /// </summary>
    public bool GetAchievData(int _id)
    {
        if (playerPref == null)
        {
            playerPref = PlayerPref.identity();
        }

        int trueId = GetAchieveId(_id);

        AchievementData achiev = null;
        AchievementData ownAchiev = playerPref.prefData.GetAchievement(_id);

        if (trueId != _id)
        {
            achiev = playerPref.prefData.GetAchievement(trueId);
            finish = (ownAchiev.finish == 1);
            geted = (ownAchiev.geted == 1);
			
            time = achiev.count;			
        }
        else 
        {
            finish = (ownAchiev.finish == 1);
            geted = (ownAchiev.geted == 1);
			
            time = ownAchiev.count;
			
        }
		
        // Progress is computed from the time just set; the return value comes straight from
        // GetAchievProcess.
        return GetAchievProcess(_id);  
    }

    /// <summary>
    /// Works like GetAchievData(int) but uses _defValue as the count instead of a stored one. Here,
    /// for a paired id, finish and geted come from the partner record rather than from _id's own.
    /// </summary>
    public bool GetAchievData(int _id, int _defValue)
    {
        if (playerPref == null)
        {
            playerPref = PlayerPref.identity();
        }

        int trueId = GetAchieveId(_id);
        AchievementData achiev = null;
        AchievementData ownAchiev = playerPref.prefData.GetAchievement(_id);

        if (trueId != _id)
        {
            achiev = playerPref.prefData.GetAchievement(trueId);
            finish = (achiev.finish == 1);
            geted = (achiev.geted == 1);
            
        }
        else
        {
            finish = (ownAchiev.finish == 1);
            geted = (ownAchiev.geted == 1);
        }
		
        // The stored count is ignored. Cases 24 and 25 of GetAchievProcess still replace this
        // value, and case 26 does too when the scroll view is assigned.
        time = _defValue;


        return GetAchievProcess(_id);
    }

    /// <summary>
    /// Maps each listed id to the id before it, so the two achievements share one stored counter
    /// with different targets. For example, 3 reads 2's count and checks it against 10,000,000
    /// instead of 100,000. Every other id maps to itself.
    /// </summary>
    public int GetAchieveId(int _id)
    {
        switch (_id)
        {
            case 1:
            case 3:
            case 5:
            case 7:
            case 9:
            case 11:
            case 18:
            case 20:
            case 22:
            case 25:
               return _id - 1;
            default:
               return _id; 
        }
    }
    
    /// <summary>
    /// Each case sets a target, clamps time to it, derives process = time / target capped at 1, and
    /// formats text with the count, the target and the percentage rounded to two decimals. Example:
    /// time 250 with target 1000 gives process 0.25 and 25 in the percentage slot. Time 1500 is
    /// clamped to 1000 and gives 100.
    /// </summary>
    public bool GetAchievProcess(int _id)
    {
        float _targetGetValue = 0;

        switch (_id)
        {
            case 0:
                _targetGetValue = 10;
                time = (int)Mathf.Min(time, _targetGetValue);
                process = Mathf.Min(1, time / _targetGetValue);
                processTxt = string.Format("完成度: {0}/{1} ({2}%)", time, _targetGetValue, System.Math.Round(process * 100f, 2));
                break;
            case 1:
                _targetGetValue = 1000;
                time = (int)Mathf.Min(time, _targetGetValue);
                process = Mathf.Min(1, time / _targetGetValue);
                processTxt = string.Format("完成度: {0}/{1} ({2}%)", time, _targetGetValue, System.Math.Round(process * 100f, 2));
                break;
            case 2:
                _targetGetValue = 100000;
                time = (int)Mathf.Min(time, _targetGetValue);
                process = Mathf.Min(1, time / _targetGetValue);
                processTxt = string.Format("完成度: {0}/{1} ({2}%)", time, _targetGetValue, System.Math.Round(process * 100f, 2));
                break;
            case 3:
                // Kept as an int so the count and target print without decimals. The division
                // below casts time to float so the fraction is not truncated to 0.
                int targetCount = 10000000;            

                if (time > targetCount)
                {
                    time = targetCount;
                }

                process = Mathf.Min(1, (float)time / targetCount);
                processTxt = string.Format("完成度: {0}/{1} ({2}%)", time, targetCount, System.Math.Round(process * 100f, 2));
                break;
            case 4:
                _targetGetValue = 50;
                time = (int)Mathf.Min(time, _targetGetValue);
                process = Mathf.Min(1, time / _targetGetValue);
                processTxt = string.Format("完成度: {0}/{1} ({2}%)", time, _targetGetValue, System.Math.Round(process * 100f, 2));
                break;
            case 5:
                _targetGetValue = 500;
                time = (int)Mathf.Min(time, _targetGetValue);
                process = Mathf.Min(1, time / _targetGetValue);
                processTxt = string.Format("完成度: {0}/{1} ({2}%)", time, _targetGetValue, System.Math.Round(process * 100f, 2));
                break;
            case 6:
                _targetGetValue = 50;
                time = (int)Mathf.Min(time, _targetGetValue);
                process = Mathf.Min(1, time / _targetGetValue);
                processTxt = string.Format("完成度: {0}/{1} ({2}%)", time, _targetGetValue, System.Math.Round(process * 100f, 2));
                break;
            case 7:
                _targetGetValue = 100;
                time = (int)Mathf.Min(time, _targetGetValue);
                process = Mathf.Min(1, time / _targetGetValue);
                processTxt = string.Format("完成度: {0}/{1} ({2}%)", time, _targetGetValue, System.Math.Round(process * 100f, 2));
                break;
            case 8:
                _targetGetValue = 10;
                time = (int)Mathf.Min(time, _targetGetValue);
                process = Mathf.Min(1, time / _targetGetValue);
                processTxt = string.Format("完成度: {0}/{1} ({2}%)", time, _targetGetValue, System.Math.Round(process * 100f, 2));
                break;
            case 9:
                _targetGetValue = 100;
                time = (int)Mathf.Min(time, _targetGetValue);
                process = Mathf.Min(1, time / _targetGetValue);
                processTxt = string.Format("完成度: {0}/{1} ({2}%)", time, _targetGetValue, System.Math.Round(process * 100f, 2));
                break;
            case 10:
                _targetGetValue = 100;
                time = (int)Mathf.Min(time, _targetGetValue);
                process = Mathf.Min(1, time / _targetGetValue);
                processTxt = string.Format("完成度: {0}/{1} ({2}%)", time, _targetGetValue, System.Math.Round(process * 100f, 2));
                break;
            case 11:
                _targetGetValue = 1000;
                time = (int)Mathf.Min(time, _targetGetValue);
                process = Mathf.Min(1, time / _targetGetValue);
                processTxt = string.Format("完成度: {0}/{1} ({2}%)", time, _targetGetValue, System.Math.Round(process * 100f, 2));
                break;
            case 12:
                _targetGetValue = 100;
                time = (int)Mathf.Min(time, _targetGetValue);
                process = Mathf.Min(1, time / _targetGetValue);
                processTxt = string.Format("完成度: {0}/{1} ({2}%)", time, _targetGetValue, System.Math.Round(process * 100f, 2));
                break;
            case 13:
                _targetGetValue = 100;
                time = (int)Mathf.Min(time, _targetGetValue);
                process = Mathf.Min(1, time / _targetGetValue);
                processTxt = string.Format("完成度: {0}/{1} ({2}%)", time, _targetGetValue, System.Math.Round(process * 100f, 2));
                break;
            case 14:
                _targetGetValue = 100;
                time = (int)Mathf.Min(time, _targetGetValue);
                process = Mathf.Min(1, time / _targetGetValue);
                processTxt = string.Format("完成度: {0}/{1} ({2}%)", time, _targetGetValue, System.Math.Round(process * 100f, 2));
                break;
            case 15:
                _targetGetValue = 100;
                time = (int)Mathf.Min(time, _targetGetValue);
                process = Mathf.Min(1, time / _targetGetValue);
                processTxt = string.Format("完成度: {0}/{1} ({2}%)", time, _targetGetValue, System.Math.Round(process * 100f, 2));
                break;       
            case 16:
                _targetGetValue = 30;
                time = (int)Mathf.Min(time, _targetGetValue);
                process = Mathf.Min(1, time / _targetGetValue);
                processTxt = string.Format("完成度: {0}/{1} ({2}%)", time, _targetGetValue, System.Math.Round(process * 100f, 2));
                break;
            case 17:
                _targetGetValue = 10;
                time = (int)Mathf.Min(time, _targetGetValue);
                process = Mathf.Min(1, time / _targetGetValue);
                processTxt = string.Format("完成度: {0}/{1} ({2}%)", time, _targetGetValue, System.Math.Round(process * 100f, 2));
                break;
            case 18:
                _targetGetValue = 100;
                time = (int)Mathf.Min(time, _targetGetValue);
                process = Mathf.Min(1, time / _targetGetValue);
                processTxt = string.Format("完成度: {0}/{1} ({2}%)", time, _targetGetValue, System.Math.Round(process * 100f, 2));
                break;
            case 19:
                _targetGetValue = 10;
                time = (int)Mathf.Min(time, _targetGetValue);
                process = Mathf.Min(1, time / _targetGetValue);
                processTxt = string.Format("完成度: {0}/{1} ({2}%)", time, _targetGetValue, System.Math.Round(process * 100f, 2));
                break;
            case 20:
                _targetGetValue = 100;
                time = (int)Mathf.Min(time, _targetGetValue);
                process = Mathf.Min(1, time / _targetGetValue);
                processTxt = string.Format("完成度: {0}/{1} ({2}%)", time, _targetGetValue, System.Math.Round(process * 100f, 2));
                break;
            case 21:
                _targetGetValue = 10;
                time = (int)Mathf.Min(time, _targetGetValue);
                process = Mathf.Min(1, time / _targetGetValue);
                processTxt = string.Format("完成度: {0}/{1} ({2}%)", time, _targetGetValue, System.Math.Round(process * 100f, 2));
                break;
            case 22:
                _targetGetValue = 100;
                time = (int)Mathf.Min(time, _targetGetValue);
                process = Mathf.Min(1, time / _targetGetValue);
                processTxt = string.Format("完成度: {0}/{1} ({2}%)", time, _targetGetValue, System.Math.Round(process * 100f, 2));
                break;
            case 23:
                _targetGetValue = 30;
                time = (int)Mathf.Min(time, _targetGetValue);
                process = Mathf.Min(1, time / _targetGetValue);
                processTxt = string.Format("完成度: {0}/{1} ({2}%)", time, _targetGetValue, System.Math.Round(process * 100f, 2));
                break;
            case 24:
                _targetGetValue = 3;
                // Progress here is the value of GetCountOfActor rather than the stored count; case
                // 25 does the same against a target of 5.
                time = playerPref.prefData.GetCountOfActor();
                time = (int)Mathf.Min(time, _targetGetValue);
                process = Mathf.Min(1, time / _targetGetValue);
                processTxt = string.Format("完成度: {0}/{1} ({2}%)", time, _targetGetValue, System.Math.Round(process * 100f, 2));
                break;
            case 25:
                _targetGetValue = 5;
                time = playerPref.prefData.GetCountOfActor();
                time = (int)Mathf.Min(time, _targetGetValue);
                process = Mathf.Min(1, time / _targetGetValue);
                processTxt = string.Format("完成度: {0}/{1} ({2}%)", time, _targetGetValue, System.Math.Round(process * 100f, 2));
                break;  

            case 26:
                // Without an assigned scroll view, the incoming time is used unchanged.
                if(_MainAnchievScrollView)time = ((AnchievScrollView)_MainAnchievScrollView).finishOfAchi;
                
                _targetGetValue = 25;
                time = (int)Mathf.Min(time, _targetGetValue);
                process = Mathf.Min(1, time / _targetGetValue);
                processTxt = string.Format("完成度: {0}/{1} ({2}%)", time, _targetGetValue, System.Math.Round(process * 100f, 2));
                break;
                
            // Unknown ids clear every output field, including the flags GetAchievData just set,
            // and report false.
            default:
                time = 0;
                process = 0;
                processTxt = string.Empty;
                finish = false;
                geted = false;
                return false;
        }    

        // Reaching the target marks the achievement finished even when the stored flag is not set;
        // a stored finish is never cleared here.
        if (!finish)
        {
            finish = process == 1;
        }
        return true;
    }

    /// <summary>
    /// Adds _count to the stored progress of _id through AddAchie, with its third argument false,
    /// and returns AddAchie's result.
    /// </summary>
    public bool UpDateAchievData(int _id, int _count = 1)
    {
        if (playerPref == null)
        {
            playerPref = PlayerPref.identity();
        }
        return playerPref.prefData.AddAchie(_id, _count, false);
    }

    /// <summary>
    /// Delegates to FinishAchievement on the stored data and returns its result.
    /// </summary>
    public bool FinishAchiev(int _id)
    {
        if (playerPref == null)
        {
            playerPref = PlayerPref.identity();
        }
        return playerPref.prefData.FinishAchievement(_id);
    }


    /// <summary>
    /// Scans the achievement table in row order and returns true at the first id whose evaluation
    /// succeeds with finish set and geted not set. Afterwards, the output fields hold that
    /// achievement's values, or the last evaluated one's if none matched.
    /// </summary>
    public bool HasGift()
    {
        if (playerPref == null)
        {
            playerPref = PlayerPref.identity();
        }

        int count = AnchievScrollView.anchiev.GetLength(0);

        for (int i = 0; i < count; i++)
        {
            // Column 0 of each row holds the id as text; a non-numeric entry makes int.Parse
            // throw.
            int id = int.Parse(AnchievScrollView.anchiev[i, 0]);

            if (GetAchievData(id))
            {
                GetAchievProcess(id);

                if (finish && !geted)
                {
                    return true;
                }
            }
        }
        return false;
    }
}

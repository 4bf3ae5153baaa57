using System.Collections.Generic;

/**
 * 玩家资料 (the player's saved data); PlayerPref reads and writes it as text.
 */
[System.Serializable]
public class PrefData {
    public int coins;
    public int gold;
    public int best;
    public int playerunique;

    public Dictionary<string, ActorData> actors = new Dictionary<string, ActorData>();
    public Dictionary<int, int> items = new Dictionary<int, int>();
    public Dictionary<int, int> spItems = new Dictionary<int, int>();
    // Indexed by achievement id 0..26.
    public AchievementData[] achievements = new AchievementData[27];
    // Indexed by slot.
    public List<DayMissionData> dayMissions = new List<DayMissionData>();

    // Level-up cost by the actor's current level: coins for levels 1-2, gold for 3-4.
    private static int[] lvupCoin = new int[]{ 0, 1000, 3000, 0, 0 };
    private static int[] lvupGold = new int[]{ 0, 0, 0, 30, 60 };

    public PrefData(){
        for( int i=0; i<achievements.Length; i++ ){
            achievements[i] = new AchievementData();
        }
    }

    public int GetItem( int _id ){
        int _count;
        items.TryGetValue( _id, out _count );
        return _count;
    }

    public bool AddItem( int _id, int _count ){
        items[_id] = GetItem( _id ) + _count;
        return true;
    }

    public int GetSPItem( int _id ){
        int _count;
        spItems.TryGetValue( _id, out _count );
        return _count;
    }

    public bool AddSPItem( int _id, int _count ){
        spItems[_id] = GetSPItem( _id ) + _count;
        return true;
    }

    public bool AddGold( int _count ){
        gold += _count;
        return true;
    }

    public bool AddCoins( int _count ){
        coins += _count;
        return true;
    }

    public ActorData GetActor( string _name ){
        ActorData _actor;
        actors.TryGetValue( _name, out _actor );
        return _actor;
    }

    public int GetCountOfActor(){
        return actors.Count;
    }

    public int GetLVUPByCoin( int _level ){
        return lvupCoin[_level];
    }

    public int GetLVUPByGold( int _level ){
        return lvupGold[_level];
    }

    public AchievementData GetAchievement( int _id ){
        return achievements[_id];
    }

    /// <summary>
    /// Adds _count to the achievement's count; with _save the prefs are written at once.
    /// </summary>
    public bool AddAchie( int _id, int _count, bool _save ){
        achievements[_id].count += _count;
        if( _save ){
            PlayerPref.identity().Save();
        }
        return true;
    }

    /// <summary>
    /// False when it was finished already.
    /// </summary>
    public bool FinishAchievement( int _id ){
        if( achievements[_id].finish == 1 ){
            return false;
        }
        achievements[_id].finish = 1;
        return true;
    }

    public DayMissionData GetDayMission( int _slot ){
        while( dayMissions.Count <= _slot ){
            dayMissions.Add( new DayMissionData() );
        }
        return dayMissions[_slot];
    }

    public int GetMissionId( int _slot ){
        return GetDayMission( _slot ).id;
    }

    public void SetMissionId( int _id, int _slot ){
        GetDayMission( _slot ).id = _id;
    }

    /// <summary>
    /// Claims the slot's gift: true only when the mission is finished and not claimed yet.
    /// </summary>
    public bool GetMissionGift( int _slot ){
        DayMissionData _mission = GetDayMission( _slot );
        if( _mission.finish != 1 || _mission.geted == 1 ){
            return false;
        }
        _mission.geted = 1;
        return true;
    }
}

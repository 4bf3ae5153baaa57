/*
 * Loads the player's saved data into a fresh PrefData when the object wakes, and writes all of it
 * back when Save is called. Awake sets the static instance, keeps the object across scene loads
 * and then calls Load, so other code reads and changes prefData through identity() and must call
 * Save for the changes to persist. Load rebuilds each list key through Entries, which splits the
 * text on commas and then on colons. Save writes the same formats back, using CountsText for the
 * two id:count maps.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * 玩家存档 (the player's data, kept across scenes)
 * Saved in PlayerPrefs as readable text, one key each:
 *   coins, gold, best, playerunique (int); actorName (string);
 *   actors       "Actor_001_RedFrog:1,Actor_002_XiongMao:3"   name:level
 *   items        "10:2,1:5"                                     id:count
 *   spitems      "601:1,405:20"                                 id:count
 *   achievements "0:7:0:0,4:50:1:0"                             id:count:finish:geted
 *   daymission   "3:5:1:0"                                      id:count:finish:geted, one per slot in slot order
 */
public class PlayerPref : MonoBehaviour {
    private static PlayerPref _identity;

    public PrefData prefData;
    public string actorName = string.Empty;

    public static PlayerPref identity(){
        return _identity;
    }

    void Awake(){
        _identity = this;
        DontDestroyOnLoad( gameObject );
        Load();
    }

    void Load(){
        prefData = new PrefData();
        prefData.coins = PlayerPrefs.GetInt( "coins", 0 );
        prefData.gold = PlayerPrefs.GetInt( "gold", 0 );
        prefData.best = PlayerPrefs.GetInt( "best", 0 );
        prefData.playerunique = PlayerPrefs.GetInt( "playerunique", 0 );
        // Zero means no id was saved, so a new one is drawn from 100000000 up to 999999998, since
        // the integer Random.Range excludes its maximum; it stays unsaved until Save runs.
        if( prefData.playerunique == 0 ){
            prefData.playerunique = Random.Range( 100000000, 999999999 );
        }
        actorName = PlayerPrefs.GetString( "actorName", string.Empty );

        // Each entry must have as many colon fields as its loop reads, or indexing throws;
        // int.Parse throws on non-numeric fields.
        foreach( string[] _entry in Entries( "actors" ) ){
            ActorData _actor = new ActorData();
            _actor.level = int.Parse( _entry[1] );
            // The indexer is used, so a repeated name keeps its last level instead of throwing.
            prefData.actors[_entry[0]] = _actor;
        }
        // A new player owns the free actor at level 1.
        if( prefData.actors.Count == 0 ){
            // Every ActorValue row with "FREE" in column 2 is granted, keyed by its column 0 name,
            // so several matching rows each give an actor.
            for( int i=0; i<ActorInforBox.ActorValue.GetLength(0); i++ ){
                if( ActorInforBox.ActorValue[i, 2] == "FREE" ){
                    ActorData _actor = new ActorData();
                    _actor.level = 1;
                    prefData.actors[ActorInforBox.ActorValue[i, 0]] = _actor;
                }
            }
        }
        foreach( string[] _entry in Entries( "items" ) ){
            prefData.items[int.Parse( _entry[0] )] = int.Parse( _entry[1] );
        }
        foreach( string[] _entry in Entries( "spitems" ) ){
            prefData.spItems[int.Parse( _entry[0] )] = int.Parse( _entry[1] );
        }
        foreach( string[] _entry in Entries( "achievements" ) ){
            AchievementData _achiev = prefData.GetAchievement( int.Parse( _entry[0] ) );
            _achiev.count = int.Parse( _entry[1] );
            _achiev.finish = int.Parse( _entry[2] );
            _achiev.geted = int.Parse( _entry[3] );
        }
        // Slots are filled by position in the text: "3:5:1:0,7:2:0:0" puts mission 3 in slot 0 and
        // mission 7 in slot 1.
        int _slot = 0;
        foreach( string[] _entry in Entries( "daymission" ) ){
            DayMissionData _mission = prefData.GetDayMission( _slot );
            _mission.id = int.Parse( _entry[0] );
            _mission.count = int.Parse( _entry[1] );
            _mission.finish = int.Parse( _entry[2] );
            _mission.geted = int.Parse( _entry[3] );
            _slot += 1;
        }
    }

    public void Save(){
        PlayerPrefs.SetInt( "coins", prefData.coins );
        PlayerPrefs.SetInt( "gold", prefData.gold );
        PlayerPrefs.SetInt( "best", prefData.best );
        PlayerPrefs.SetInt( "playerunique", prefData.playerunique );
        PlayerPrefs.SetString( "actorName", actorName );

        List<string> _actors = new List<string>();
        foreach( KeyValuePair<string, ActorData> _pair in prefData.actors ){
            _actors.Add( _pair.Key + ":" + _pair.Value.level );
        }
        PlayerPrefs.SetString( "actors", string.Join( ",", _actors.ToArray() ) );
        PlayerPrefs.SetString( "items", CountsText( prefData.items ) );
        PlayerPrefs.SetString( "spitems", CountsText( prefData.spItems ) );

        // Only achievements with some progress are written.
        List<string> _achievs = new List<string>();
        // The array index is written as the id, so Load puts each entry back in the same place; a
        // skipped achievement stays at its defaults.
        for( int i=0; i<prefData.achievements.Length; i++ ){
            AchievementData _achiev = prefData.achievements[i];
            if( _achiev.count != 0 || _achiev.finish != 0 || _achiev.geted != 0 ){
                _achievs.Add( i + ":" + _achiev.count + ":" + _achiev.finish + ":" + _achiev.geted );
            }
        }
        PlayerPrefs.SetString( "achievements", string.Join( ",", _achievs.ToArray() ) );

        List<string> _missions = new List<string>();
        // Every slot is written, including those with id -1, so positions match the slot counter
        // in Load.
        foreach( DayMissionData _mission in prefData.dayMissions ){
            _missions.Add( _mission.id + ":" + _mission.count + ":" + _mission.finish + ":" + _mission.geted );
        }
        PlayerPrefs.SetString( "daymission", string.Join( ",", _missions.ToArray() ) );

        PlayerPrefs.Save();
    }

    // "a:b,c:d" read from _key gives {a, b} and {c, d}.
    private List<string[]> Entries( string _key ){
        List<string[]> _entries = new List<string[]>();
        // A missing key reads as an empty string, whose single empty piece is skipped, giving no
        // entries.
        foreach( string _entry in PlayerPrefs.GetString( _key, string.Empty ).Split( ',' ) ){
            if( _entry.Trim() != string.Empty ){
                _entries.Add( _entry.Trim().Split( ':' ) );
            }
        }
        return _entries;
    }

    /// <summary>
    /// {10:2, 1:5} gives "10:2,1:5"; an empty map gives an empty string, which Entries reads back
    /// as no entries.
    /// </summary>
    private string CountsText( Dictionary<int, int> _counts ){
        List<string> _texts = new List<string>();
        foreach( KeyValuePair<int, int> _pair in _counts ){
            _texts.Add( _pair.Key + ":" + _pair.Value );
        }
        return string.Join( ",", _texts.ToArray() );
    }
}

/*
 * Runs the daily mission panel. Show sets the page flag, locks main-screen input, parses
 * monthGiftList, picks today's gift and shows progress of daily mission 0. The owner calls _Update
 * each frame to read the buttons. Pressing Get starts a roulette that FixedUpdate steps box by box
 * until endTime has passed and the highlight lands on randomNum. getGift then awards the prize.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * Day Mission 类
 */
public class DayMissionBox : MonoBehaviour {
    public Transform child;
    public GuiButton btnGet;
    public GuiButton btnExit;
    public GUIText _text;
    public bool isShow;

    public GUITexture[] boxs;
    public GUITexture finishIcon;
    public float speed = 1.0f;
    public bool show;
    public float nextTextureTime;
    public int index;
    public bool droped;
    public int drop;
    public float exitTime;

    public GiftBoxScript _dayGiftBox;
    public DayQuateionScript _quateionBox;

    public List<GiftData> giftDataList;

    public bool _finishMission;
    public bool geted;
    private GiftData _gift;
    public float endTime;
    public int randomNum;

    public int SelfPageFlag = (int)GameData.PageFlag.DayMission;

    /// <summary>
    /// Entries are separated by '&gt;' and each one is parsed by GiftData.init; entry d-1 is the
    /// gift for device day d.
    /// </summary>
    public string monthGiftList = "101,1>1,1>8,1>4,1>10,1>1,1>9,1>8,1>7,1>4,1>101,1>102,888>1,1>4,1>8,1>102,888>7,1>9,1>1,1>10,1>101,1>102,888>8,1>4,1>7,1>1,1>9,1>102,888>7,1>1,1>101,1";

    [ContextMenu("Show")]
    public void Show(){
        GameData.CurrentPageFlag = SelfPageFlag;
        isShow = true;
        Main_TouchController.identity().LockBtn( true, true );
        Main_TouchController.identity().LockActorList( true );
        child.gameObject.SetActiveRecursively( true );
        _quateionBox.init();
        if( !BuildCodeList() ){
            Hide();
            return;
        }

        // Device day 1 maps to index 0; a day outside 1..Count, or a parse failure above, hides
        // the panel right after it opened.
        int _day = GameConfig.GetDeviceDay() - 1;
        if( _day >= 0 && _day < giftDataList.Count ){
            _gift = giftDataList[_day];
            _dayGiftBox.initWithValue( _gift.giftType, _gift.count, true );
        }else{
            Hide();
            return;
        }

        foreach( GUITexture _box in boxs ){
            _box.guiTexture.color = new Color( 0.5f, 0.5f, 0.5f, 0.0f );
        }

        PlayerPref _playerPref = PlayerPref.identity();
        DayMissionData _daymission = _playerPref.prefData.GetDayMission(0);
        geted = _daymission.geted == 1;
        // An id of -1 means no mission is assigned. Get is enabled only when the mission is
        // finished and not yet collected.
        _finishMission = _daymission.id != -1 && _daymission.finish == 1;
        btnGet.SetEnable( _finishMission && _daymission.geted == 0 );
        finishIcon.enabled = _finishMission;
        if( _daymission.id != -1 ){
            int _maxValue = MissionController.DayMissionMaxValue [ _daymission.id ];
            // Progress is clamped to the maximum, e.g. count 15 with max 10 shows "10/10 (100%)".
            int _value = _daymission.count > _maxValue ? _maxValue : _daymission.count;
            string _str = string.Format("完成度: {0}/{1} ({2}%)",
                                _value, 
                                _maxValue,
                                System.Math.Round( 1.0f * _value / _maxValue * 100, 2 ));
            _text.text = _str;
        }else{
            _text.text = string.Empty;
        }
    }

    [ContextMenu("Hide")]
    public void Hide(){
        GameData.CurrentPageFlag = (int)GameData.PageFlag.Main;
        isShow = false;
        Main_TouchController.identity().LockBtn( false, true );
        Main_TouchController.identity().LockActorList( false );
        child.gameObject.SetActiveRecursively( false );
    }

    public void _Update(){
        if( btnGet.GetButtonPress() ){
            PlayDropAnimation();
        }else if( btnExit.GetButtonPress() ){
            // Because && binds tighter than ||, Exit closes the panel in two cases. One is when
            // there is nothing to collect. The other is after the drop was awarded and 4 s have
            // passed since Get.
            if( drop == 1 && Time.time >= exitTime || ( !_finishMission || geted ) ){
                Hide();
            }
        }else{
            return;
        }
        SoundControllerScript.identity().PlaySoundEffect( "select_1" );
    }

    [ContextMenu("PlayDropAnimation")]
    public void PlayDropAnimation(){
        // Ignores Get while the roulette spins or once a drop was awarded.
        if( !show && drop == 0 ){
            randomNum = Random.Range(0, 999999999);
            // Unless this first draw is exactly 0, the target becomes the last box. In the zero
            // case it is any box except the last.
            if( randomNum == 0 ){
                randomNum = Random.Range(0, boxs.Length - 1);
            }else{
                randomNum = boxs.Length - 1;
            }
            nextTextureTime = Time.time + speed;
            endTime = Time.time + 3.0f;
            index = 0;
            show = true;
            
            btnGet.SetEnable( false );
            exitTime = Time.time + 4.0f;
        }
    }

    public void StopDropAnimation(){
        show = false;
        droped = true;
        nextTextureTime = Time.time + speed;
    }

    void FixedUpdate(){
        if( show && Time.time >= nextTextureTime ){
            for( int i=0; i<boxs.Length; i++ ){
                boxs[i].guiTexture.color = new Color( 0.5f, 0.5f, 0.5f, index == i ? 0.5f : 0.0f );
            }

            // The interval becomes speed+0.01 capped at 0.3 s, so the default speed 1.0 drops to
            // 0.3 on the first step.
            speed = Mathf.Min( speed + 0.01f, 0.3f );

            nextTextureTime = Time.time + speed;
            // Checks before advancing, so the box left highlighted is randomNum. The spin lasts at
            // least 3 s.
            if( Time.time >= endTime && randomNum == index ){
                StopDropAnimation();
            }else{
	            index = ( index + 1 ) % boxs.Length;
            }
        }
        // droped hands off once from StopDropAnimation, so the award runs a single time, in the
        // same FixedUpdate.
        if( droped ){
            droped = false;
            for( int i=0; i<boxs.Length; i++ ){
                boxs[i].guiTexture.color = new Color( 0.5f, 0.5f, 0.5f, randomNum == i ? 0.5f : 0.0f );
            }

            drop = 1;
            getGift( randomNum );
        }
    }

    public void getGift( int _luckNum ){
        // Boxes 0 and 1 give items 601 and 602, and any other box gives today's gift.
        // Short-circuiting means GetMissionGift runs only if the item was added, and Save only if
        // both succeed.
        if(_luckNum == 0){
            PlayerPref _playerPref = PlayerPref.identity();
            if(_playerPref.prefData.AddSPItem(601, 1)
                && _playerPref.prefData.GetMissionGift(0)){
    		    _playerPref.Save();
            }
        }else if(_luckNum == 1){
            PlayerPref _playerPref = PlayerPref.identity();
            if(_playerPref.prefData.AddSPItem(602, 1)
                && _playerPref.prefData.GetMissionGift(0)){
                _playerPref.Save();
            }
        }else{
            if( _gift != null ){
                PlayerPref _playerPref = PlayerPref.identity();
                if(GameConfig.AddGiftWithItemTool(_gift.giftType, _gift.count)
                    && _playerPref.prefData.GetMissionGift(0)){
                    _playerPref.Save();
                }
            }
        }
    }

    /**
     * 建立 礼物 与提示文字 的数据 数据结构
     */
    [ContextMenu("BuildCodeList")]
    public bool BuildCodeList(){
        // Rebuilt on every call. Parsing stops at the first rejected entry, logs its index and
        // leaves a partial list.
        giftDataList = new List<GiftData>();
        string[] _temp = monthGiftList.Split(new char[] { '>' });
        for( int i=0; i<_temp.Length; i++ ){
            GiftData _data = new GiftData();
            if( _data.init( _temp[i] ) ){
                giftDataList.Add( _data );
            }else{
                GameConfig.print("At [" + i + "]" );
                return false;
            }
        }
        return true;
    }
}

/*
 * Shows a queue of finished-mission notices, each stored as an "index,qid" string. AddQuateion
 * queues an entry and shows it if no animation is playing; PopQuateion drops the head and shows
 * the next one. init loads the question image from Resources, positions it, sets the reward number
 * and replays FinishMissionAnimation from frame 0.
 */
using UnityEngine;
using System.Collections.Generic;
/**
 * 完成提问界面
 */
public class FinishQuateionScript : MonoBehaviour {
    public GUITexture[] text;
    public NumObjectScript[] gift;
    public List<Texture2D> queation;
    public List<string> queationName;
    public List<Texture2D> queationDay;
    public List<string> queationDayName;

    public GUITexture _numText;
    public Texture2D[] numTexts;
    public GUITexture _numIcon;
    public GUITexture _txt;

    public List<int> num;

    private float defWidth = 167.0f;
    private float PositionX = -64.7f;
    private int random = 3;

    public List<string> _quateionList;

    void Start () {
        _quateionList = new List<string>();
        Stop();
    }

    /**
     * 初始化
     */
    public void init( int _index, int _qid){
        num = new List<int>();
        num.Add(_qid);
        // 更改 月任务数字图片
        if( _index != -1 ){
            _numText.texture = numTexts[ _index ];
            _numIcon.enabled = true;
            _txt.enabled = true;
        }else{
            _numText.texture = null;
            _numIcon.enabled = false;
            _txt.enabled = false;
        }
        int _count = 0;
        foreach ( GUITexture _item in text ){
            int _index2 = num[_count];
            if( _index != -1 ){
                // Resources.Load takes paths relative to a Resources folder, so any "Resources/"
                // part is removed first.
                _item.texture = Resources.Load( queationName[_index2].Replace("Resources/",""), typeof(Texture2D)) as Texture2D;
            }else{
                _item.texture = Resources.Load( queationDayName[_index2].Replace("Resources/",""), typeof(Texture2D)) as Texture2D;
            }
            _item.transform.localScale = new Vector3( _item.texture.width, _item.texture.height, 1 );
            Vector3 _localPosition = _item.transform.localPosition;
            if( _index != -1 ){
                // With defWidth 167, an image 207 wide moves x by +20 to -44.7, keeping its left
                // edge in place.
                _localPosition.x = PositionX + ( _item.texture.width - defWidth) * 0.5f;
            }else{
                _localPosition.x = PositionX;
            }
            if( _index != -1 ){
                _localPosition.y = 16;
            }else{
                _localPosition.y = -2;
            }
            _item.transform.localPosition = _localPosition;
            if( _index != -1 ){
                gift[_count].setValue( MissionController.missionGift[_index2] );
            }else{
                gift[_count].setValue( -1 );
            }
            _count += 1;
        }
        Play();
    }

    [ContextMenu("BlackColor")]
    public void BlackColor () {
    }

    public void Play(){
        // Zeroing time and calling Sample applies frame 0 at once, so each replay starts from the
        // beginning.
        animation["FinishMissionAnimation"].time = 0;
        animation.Sample();
        animation.Play();
    }

    public void Stop(){
        animation["FinishMissionAnimation"].time = 0;
        animation.Sample();
        animation.Stop();
        _numText.texture = null;
        foreach ( GUITexture _item in text ){
            _item.texture = null;
        }
    }

    public void AddQuateion( string _date ){
        _quateionList.Add( _date );
        // The head stays in the list while shown and is removed only in PopQuateion. Entries added
        // during playback wait there.
        if( !Playing() ){
            NextQuateion();
        }
    }

    public void NextQuateion(){
        if( _quateionList.Count > 0 ){
            // Both parts must parse as integers, e.g. "2,5" shows month image 2 with question 5.
            string[] _temp = _quateionList[0].Split(new char[] {','});
            init(int.Parse(_temp[0]), int.Parse(_temp[1]));
        }
    }

    public void PopQuateion(){
        if( _quateionList.Count > 0 ){
            _quateionList.RemoveAt(0);
        }
        NextQuateion();
    }

    public bool Playing(){
        return animation.IsPlaying( "FinishMissionAnimation" );
    }
}

/*
 * Picks the daily question image: the stored mission id if one exists, otherwise a random index
 * into queation that is saved at once. Each text GUITexture is then sized to its image's pixels
 * and, when autoAnchorLeft is set, shifted to keep its left edge fixed.
 */
using UnityEngine;
using System.Collections.Generic;
/**
 * DayMission 提问类
 */
public class DayQuateionScript : MonoBehaviour {
    public GUITexture[] text;
    public NumObjectScript[] gift;
    public Texture2D[] queation;
    public List<int> num;

    private float defWidth = 253.0f;
    private float PositionX = -64.7f;
    private int random = 3;
    public bool autoAnchorLeft = true;

    void Start () {

    }

    /**
     * 初始化
     */
    public void init(){
        num = new List<int>();
        PlayerPref _player = PlayerPref.identity();
        int _id = _player.prefData.GetMissionId(0);
        // -1 means no question has been chosen yet. Saving the pick makes later opens show the
        // same question.
        if( _id == -1 ){
            int _random = Random.Range( 0, queation.Length );
            num.Add(_random);
            _player.prefData.SetMissionId(_random, 0);
            _player.Save();
        }else{
            num.Add(_id);
        }
        int _count = 0;
        foreach ( GUITexture _item in text ){
            int _index = num[_count];
            _item.texture = queation[ _index ];
            _item.transform.localScale = new Vector3( _item.texture.width, _item.texture.height, 1 );
            if( autoAnchorLeft ) {
                Vector3 _localPosition = _item.transform.localPosition;
                // For an image 353 wide: -64.7 + (353-253)*0.5 = -14.7, shifting the centre right
                // by half the extra width.
                _localPosition.x = PositionX + ( _item.texture.width - defWidth) * 0.5f;
                _item.transform.localPosition = _localPosition;
            }
            _count += 1;
        }
    }

    [ContextMenu("BlackColor")]
    public void BlackColor () {
    }

    [ContextMenu ("Test_txt")]
    //更改提示文字
    public void TestTxt(){
        foreach ( GUITexture _item in text ){
            int _index = Random.Range( 0, queation.Length );
            _item.texture = queation[ _index ];
            _item.transform.localScale = new Vector3( _item.texture.width, _item.texture.height, 1 );
        }
    }
}

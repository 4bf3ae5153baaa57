/*
 * Spawns note and score effects under effectLayer at the player's on-screen position. The camera's
 * pixel coordinates are rescaled to a 640x960 layout. A spawned object lacking SoundNoteEffect is
 * destroyed at once.
 */
using UnityEngine;

//游戏界面中产生的 音乐符号 和 分数 的特效
//使用是场景界面
public class Effect2DController : MonoBehaviour {
    public Camera _camera;
    public Transform effectLayer;
    public Transform playerPosition;
    public Transform barPosition;
    public GameObject soundNote;
    public GameObject scoreNote;

    [ContextMenu ("Test_soundNoteEffect")]
    public void PlaySoundNoteEffect(){
        GameObject _tempBox = Instantiate(soundNote, Vector3.zero, Quaternion.identity) as GameObject;
        _tempBox.transform.parent = effectLayer;
        _tempBox.transform.localScale = Vector3.one;
        Vector3 _pos = _camera.WorldToScreenPoint(playerPosition.position);
        // Example: x=360 on a 720-wide screen becomes 320, then 340 after the +20 offset.
        _pos.x = _pos.x * ( 640.0f / Screen.width ) + 20.0f;
        _pos.y = _pos.y * ( 960.0f / Screen.height );
        _tempBox.transform.localPosition = _pos;
        SoundNoteEffect _effect = _tempBox.transform.GetComponent<SoundNoteEffect>();
        if( _effect ){
            _effect.init( barPosition );
        }else{
            Destroy( _tempBox );
        }
    }

    [ContextMenu ("Test_scoreNoteEffect")]
    public void PlayScoreNoteEffect(){
        GameObject _tempBox = Instantiate(scoreNote, Vector3.zero, Quaternion.identity) as GameObject;
        _tempBox.transform.parent = effectLayer;
        _tempBox.transform.localScale = Vector3.one;
        Vector3 _pos = _camera.WorldToScreenPoint(playerPosition.position);
        _pos.x = _pos.x * ( 640.0f / Screen.width ) + Random.Range(110.0f, 150.0f);
        // Random offsets of 110–150 right and 200–230 up keep consecutive score notes from landing
        // on the same spot.
        _pos.y = _pos.y * ( 960.0f / Screen.height ) + Random.Range(200.0f, 230.0f);
        _tempBox.transform.localPosition = _pos;
        SoundNoteEffect _effect = _tempBox.transform.GetComponent<SoundNoteEffect>();
        if( _effect ){
            // Passes a fixed upward Vector3, where the sound note passes the bar transform.
            _effect.init( new Vector3(0,1,0) );
        }else{
            Destroy( _tempBox );
        }
    }
}

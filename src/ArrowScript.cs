/*
 * Shows directional tutorial arrows and keeps tutorial progress in PlayerPrefs under
 * GameConfig.PLAYERPREFS_TUTORIAL_KEY. init reads the stored flag once, and any stored value other
 * than NULL disables the linked tutorial component. PlayAnimation plays the clip of that name, and
 * EndOfStepTutorial marks the tutorial finished only when the last clip played was
 * FINAL_TUTORIAL_KEY.
 */
using UnityEngine;

public class ArrowScript : MonoBehaviour {
    public GUITexture[] textures;
    public ArrowScript tutorial;
    public int _tutorialFlag;
    public string _tutorialName = "";
    public string FINAL_TUTORIAL_KEY = "EndTutorial";
    private bool inited = false;

    void Start () {
        Hide();
        init();
    }

    public void init(){
        if( !inited ){
            // With no saved key, the default NULL comes back, so a first run counts as still in
            // the tutorial.
            _tutorialFlag = PlayerPrefs.GetInt(GameConfig.PLAYERPREFS_TUTORIAL_KEY, (int)TutorialFlag.NULL);
            if( _tutorialFlag != (int)TutorialFlag.NULL ){
                tutorial.enabled = false;
            }
            inited = true;
        }
    }

    [ContextMenu("FinishTutorial")]
    public void FinishTutorial(){
        _tutorialFlag = (int)TutorialFlag.FINISH;
        PlayerPrefs.SetInt(GameConfig.PLAYERPREFS_TUTORIAL_KEY, _tutorialFlag);
    }

    public void SetTutorialFlag( int _flag ){
        _tutorialFlag = _flag;
        PlayerPrefs.SetInt(GameConfig.PLAYERPREFS_TUTORIAL_KEY, _tutorialFlag);
    }

    public void EndOfStepTutorial(){
        if( _tutorialName == FINAL_TUTORIAL_KEY ){
            FinishTutorial();
        }
    }

    [ContextMenu("RePlayTutorial")]
    public void RePlayTutorial(){
        _tutorialFlag = (int)TutorialFlag.NULL;
        PlayerPrefs.SetInt(GameConfig.PLAYERPREFS_TUTORIAL_KEY, _tutorialFlag);
    }

    public void Hide(){
        animation.Stop();
        foreach( GUITexture _item in textures ){
            // Alpha 0 hides each arrow while keeping its 0.5 grey tint.
            _item.color = new Color( 0.5f, 0.5f, 0.5f, 0.0f);
        }
    }

    public void PlayAnimation( string _name ){
        _tutorialName = _name;
        animation.Stop();
        switch( _name ){
            case "Up":
                // textures[1] is scaled tall and textures[0] wide. A negative y or x scale flips
                // the same art, e.g. (213,-372) for Down.
                textures[1].transform.localScale = new Vector3( 213, 372, 1 );
                break;
            case "Down":
                textures[1].transform.localScale = new Vector3( 213, -372, 1 );
                break;
            case "Left":
                textures[0].transform.localScale = new Vector3( 372, 213, 1 );
                break;
            case "Right":
                textures[0].transform.localScale = new Vector3( -372, 213, 1 );
                break;
            default:
                break;
        }
        animation.Play( _name );
    }

    public void PlayAnimation( int _id ){
        int i = 0;
        // Picks the clip by its order in the Animation component; an id past the last clip plays
        // nothing.
        foreach( AnimationState _state in animation ){
            if( _id == i ){
                PlayAnimation( _state.name );
                break;
            }
            i += 1;
        }
    }

    [ContextMenu("TestPlayAnimation")]
    public void TestPlayAnimation(){
        PlayAnimation( Random.Range( 0, 4 ) );
    }

    public bool IsTutorial(){
        // Initialises on demand, so a call made before Start still reads the stored flag.
        if( !inited ){
            GameConfig.print("init script...");
            init();
        }
        // True means the tutorial should run: nothing has been saved, or RePlayTutorial reset it.
        return _tutorialFlag == (int)TutorialFlag.NULL;
    }

    public enum TutorialFlag{
        NULL,
        FINISH,
        DTCOIN
    }
}

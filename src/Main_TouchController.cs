using UnityEngine;

/// <summary>
/// Touch controller of the main page: runs the shown box, else the doc bar and the carousel
/// buttons.
/// </summary>
public class Main_TouchController : TouchController {
    private static Main_TouchController _identity;

    public ActorListScript actorList;
    public ExitGameScript exitGameBox;
    public DayMissionBox dayMissionBox;
    public DayGiftBox dayGiftBox;
    public HelperBoxScript helperBox;
    public PopupBoxScript coinBox;
    public PopupBoxScript goldBox;
    public PopupBoxScript buyActorBox;
    public PopupBoxScript shopBox;
    public PopupBoxScript anchievBox;
    public PopupBoxScript settingBox;
    public PopupBoxScript luckDropBox;
    public PopupBoxScript barcodeBox;
    public PopupBoxScript actionBox;
    public PopupBoxScript messageBox;

    // The page's own buttons, which LockBtn locks.
    public GuiButton[] pageButtons = new GuiButton[0];

    public static Main_TouchController identity(){
        return _identity;
    }

    void Awake(){
        _identity = this;
        // The main page is page 0 (a run in the room left page 3), which AndroidBackButton relies on.
        GameData.CurrentPageFlag = (int)GameData.PageFlag.Main;
    }

    void Update(){
        if( exitGameBox.isShow ){
            exitGameBox._Update();
        }else if( dayMissionBox.isShow ){
            dayMissionBox._Update();
        }else{
            actorList.docBar._Update();
            if( actorList.btnPrev.GetButtonPress() ){
                actorList.ScrollPrev();
            }else if( actorList.btnNext.GetButtonPress() ){
                actorList.ScrollNext();
            }else{
                return;
            }
            SoundControllerScript.identity().PlaySoundEffect( "select_1" );
        }
    }

    public bool HasPopupBox(){
        return messageBox.isShow;
    }

    public void ClosePopupBox(){
        messageBox.Hide();
    }

    /// <summary>
    /// _lock stops (true) or resumes (false) input on the page's buttons; _withActorList includes
    /// the actor list's prev/next and the doc bar's buttons.
    /// </summary>
    public void LockBtn( bool _lock, bool _withActorList ){
        foreach( GuiButton _btn in pageButtons ){
            _btn.SetInputEnable( !_lock );
        }
        if( _withActorList ){
            actorList.btnPrev.SetInputEnable( !_lock );
            actorList.btnNext.SetInputEnable( !_lock );
            foreach( GuiButton _btn in actorList.docBar.docBtn ){
                _btn.SetInputEnable( !_lock );
            }
        }
    }

    public void LockActorList( bool _lock ){
        actorList.Stop( _lock );
    }
}

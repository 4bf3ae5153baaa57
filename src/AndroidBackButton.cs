/*
 * Maps the back key (Escape) and app suspension to UI actions, with GameData.CurrentPageFlag
 * deciding what a press closes. In the game room, both the key and OnApplicationPause pause the
 * game only under the same four conditions. The exchange box and the magnet box must both be
 * closed, the game must not already be paused, and the actor must report that it can pause.
 */
using UnityEngine;

//unity4.3 需 相关解析 Android平台的 关闭弹框 的问题
public class AndroidBackButton : MonoBehaviour {
    public GameObject confirmBox;
    public Main_TouchController _touchController;
    
    [ContextMenu("PrintPageFlag")]
    public void PrintPageFlag() {
        // Editor check that logs "OK" only when the game-room pause condition below holds.
        if( !Room2DLayer.identity().xchangeBox.IsEnable() 
            &&  !Room2DLayer.identity().magnetBox.IsEnable()
            &&  !GameData.Pause
            &&  ActorScript.identity().CanPause() ){
            Debug.Log("OK");
        }
    }

    void OnApplicationPause(bool pauseStatus) {
        // Only going into the background acts here; on resume the pause box stays up until the
        // player closes it.
        if (pauseStatus) {
            if( GameData.CurrentPageFlag == (int)GameData.PageFlag.GameRoom 
                &&  !Room2DLayer.identity().xchangeBox.IsEnable() 
                &&  !Room2DLayer.identity().magnetBox.IsEnable()
                &&  !GameData.Pause
                &&  ActorScript.identity().CanPause() ){

                // Setting Pause first makes a later pause event or back press fail the
                // !GameData.Pause test, so the box is not shown a second time.
                GameData.Pause = true;
                SoundControllerScript.identity().StopSound();
                Room2DLayer.identity().pauseGameBox.enabled = true;
                Room2DLayer.identity().pauseGameBox.Show();
            }
        }
    }

    void Update () {
        if( Input.GetKeyDown(KeyCode.Escape )){
            //弹框 选择 按钮
            if( _touchController && _touchController.HasPopupBox() ){
                _touchController.ClosePopupBox();
                return;
            }

            if( GameData.CurrentPageFlag == (int)GameData.PageFlag.Main ){
                // On the main page, each press hides only the first open box in this order. While
                // the helper box shows with its scroll locked, the press does nothing. With
                // nothing open, the exit confirmation appears.
                if( _touchController.coinBox.isShow ){
                    _touchController.coinBox.Hide();
                }else if( _touchController.goldBox.isShow ){
                    _touchController.goldBox.Hide();
                }else if( _touchController.dayGiftBox.isShow ){
                    _touchController.dayGiftBox.Hide();
                }else if( _touchController.buyActorBox.isShow ){
                    _touchController.buyActorBox.Hide();
                }else if( _touchController.helperBox.isShow && _touchController.helperBox._lockScroll ){
                }else{
                    _touchController.exitGameBox.Show();
                }
            }else if (GameData.CurrentPageFlag == (int)GameData.PageFlag.Shop ){
                _touchController.shopBox.Hide();
            }else if (GameData.CurrentPageFlag == (int)GameData.PageFlag.GameRoom ){
                if( !Room2DLayer.identity().xchangeBox.IsEnable() 
                    &&  !Room2DLayer.identity().magnetBox.IsEnable()
                    &&  !GameData.Pause
                    &&  ActorScript.identity().CanPause() ){
                    GameData.Pause = true;
                    SoundControllerScript.identity().StopSound();
                    Room2DLayer.identity().pauseGameBox.enabled = true;
                    Room2DLayer.identity().pauseGameBox.Show();
                }
            }else if (GameData.CurrentPageFlag == (int)GameData.PageFlag.Anchiev ){
                _touchController.anchievBox.Hide();
            }else if (GameData.CurrentPageFlag == (int)GameData.PageFlag.Setting ){
                _touchController.settingBox.Hide();
            }else if (GameData.CurrentPageFlag == (int)GameData.PageFlag.LuckDrop ){
                _touchController.luckDropBox.Hide();
            }else if (GameData.CurrentPageFlag == (int)GameData.PageFlag.BarCode ){
                _touchController.barcodeBox.Hide();
            }else if (GameData.CurrentPageFlag == (int)GameData.PageFlag.MessagePage ){
                _touchController.actionBox.Hide();
            }else if (GameData.CurrentPageFlag == (int)GameData.PageFlag.DayMission ){
                _touchController.dayMissionBox.Hide();
            }
        }
    }
}

/*
 * Exit confirmation box on the main screen. Show opens it once and locks main-screen buttons and
 * the actor list. The owner calls _Update each frame. Exit either hands quitting to the 360 SDK or
 * quits after 1.5 s, and Play closes the box after 1.5 s.
 */
using UnityEngine;
using System.Diagnostics;

//主界面 点击 退出 弹框的界面
public class ExitGameScript : MonoBehaviour {
    public Transform child;
    public GuiButton btnExit;
    public GuiButton btnPlay;
    public bool isShow;

    public void Show() {
        // Guarded by isShow, so repeated back presses do nothing while the box is open.
        if( !isShow ){
            isShow = true;
            if (GameConfig.ApkIndex == (int)GameConfig.APK_TYPE.DEMO) {
                PaymentScript.identity().CallShowStopView("NULL");
            }

            Main_TouchController.identity().LockBtn( true, true );
            Main_TouchController.identity().LockActorList( true );
            child.gameObject.SetActiveRecursively( true );
            SoundControllerScript.identity().PlayMessageSound("20");
        }
    }

    public void Hide() {
        isShow = false;
        Main_TouchController.identity().LockBtn( false, true );
        Main_TouchController.identity().LockActorList( false );
        child.gameObject.SetActiveRecursively( false );
    }

    public void _Update(){
        if( btnExit.GetButtonPress() ){
            SoundControllerScript.identity().PlayMessageSound("21");
            if (GameConfig.ApkIndex == (int)GameConfig.APK_TYPE.UMENG && CMGAMEPLAUIN.inited())
            {
                CMGAMEPLAUIN.quit();
            }
            // Only this branch skips the delayed quit. The UMENG branch above still falls through
            // to it.
            if (GameConfig.ApkIndex == (int)GameConfig.APK_TYPE.CHINA_360 && Zenvalia360.inited()) {
                Zenvalia360.quit("null", "null");
            } else {
                // The 1.5 s delay lets the message sound play. Invoke finds the private quit by
                // name.
                Invoke("quit", 1.5f);
            }
        }else if( btnPlay.GetButtonPress() ){
            SoundControllerScript.identity().PlayMessageSound("8");
            Invoke("Hide", 1.5f);
        }else{
            return ;
        }
        
        SoundControllerScript.identity().PlaySoundEffect( "select_1" );
    }
	
	private void quit() {
		// Acts only on Android: it ends the Flurry and TalkingData sessions where enabled, then
		// kills the process.
		if (Application.platform == RuntimePlatform.Android) {
			if (GameConfig.EnableFlurry) {
				FlurryPlugin.onEndSession();
			}

			if (GameConfig.EnableTalkingData) {
				TalkingDataGA.OnEnd();
			}

            Process.GetCurrentProcess().Kill();
            Application.Quit();
		}
	}
}

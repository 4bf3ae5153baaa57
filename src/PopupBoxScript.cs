using UnityEngine;

/**
 * 主界面 简单弹框 (商店, 成就, 设定 ...)
 * Shown over the main page; Show takes the page flag so Android Escape routes to this box, Hide
 * gives it back to the main page.
 */
public class PopupBoxScript : MonoBehaviour {
    public Transform child;
    public bool isShow;

    public int SelfPageFlag = 0;

    [ContextMenu("Show")]
    public void Show(){
        GameData.CurrentPageFlag = SelfPageFlag;
        isShow = true;
        child.gameObject.SetActiveRecursively( true );
    }

    [ContextMenu("Hide")]
    public void Hide(){
        GameData.CurrentPageFlag = 0;
        isShow = false;
        child.gameObject.SetActiveRecursively( false );
    }
}

using UnityEngine;

/**
 * 主界面 简单弹框 (商店, 成就, 设定 ...)
 * Shown over the main page; Show takes the page flag so Android Escape routes to this box, Hide
 * gives it back to the page it was opened over (the main page, or a box under the message popup).
 */
public class PopupBoxScript : MonoBehaviour {
    public Transform child;
    public bool isShow;

    public int SelfPageFlag = 0;
    private int prevPageFlag = 0;

    [ContextMenu("Show")]
    public void Show(){
        prevPageFlag = GameData.CurrentPageFlag;
        GameData.CurrentPageFlag = SelfPageFlag;
        isShow = true;
        child.gameObject.SetActiveRecursively( true );
    }

    [ContextMenu("Hide")]
    public void Hide(){
        GameData.CurrentPageFlag = prevPageFlag;
        isShow = false;
        child.gameObject.SetActiveRecursively( false );
    }
}

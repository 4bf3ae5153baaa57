/*
 * Popup box whose only behavior hands an actor selection flag to its actor list.
 */
using UnityEngine;

/**
 * 主界面 帮助弹框: 自己的角色列表
 */
public class HelperBoxScript : PopupBoxScript {
    public bool _lockScroll;
    public ActorListScript actorList;

    public void SelectToActor(int _flag){
        actorList.SelectToActor(_flag);
    }
}

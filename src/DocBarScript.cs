/*
 * Lays out a wrapping grid of buttons cloned from the doc template, each named by its index.
 * Presses go to the helper box or the actor list as a selection of that index. Init builds the
 * grid once, and flag is moved behind the selected button.
 */
using UnityEngine;
using System.Collections.Generic;

//商店界面 工具条
public class DocBarScript : MonoBehaviour {
    public int countOfDoc = 3;
    //移动距离
    public float distance = 60.0f;
    //一行最大数量
    public int colLimit = 7;

    //记录 图标列表
    public List<Transform> docs;
    //记录 选中背景位置
    public Transform flag;
    public GameObject doc;
    public List<GuiButton> docBtn;
    public bool inited;

    public void _Update(){
        foreach(GuiButton _docBtn in docBtn){
            if( _docBtn.GetButtonPress() ){
                if( Main_TouchController.identity().helperBox.isShow ){
                    // The name is the index string, so int.Parse gives the selection index; the
                    // helper box receives it while it is shown.
                    Main_TouchController.identity().helperBox.SelectToActor(int.Parse(_docBtn.name));
                }else{
                    Main_TouchController.identity().actorList.SelectToActor(int.Parse(_docBtn.name));
                }
                SoundControllerScript.identity().PlaySoundEffect( "select_1" );
            }
        }
    }

    public void Init( int _count, int _flag = 0 ){
        if( !inited ){
            inited = true;
            countOfDoc = _count;
            DrawnDoc();
            SetFlag( _flag );
        }
    }

    public void SetFlag(int _index){
        Vector3 _localPosition = docs[_index].localPosition;
        _localPosition.z = 1;
        flag.localPosition = _localPosition;
    }

    //绘制
    private void DrawnDoc(){
        docBtn = new List<GuiButton>();
        docs = new List<Transform>();
        // The template itself is button 0, so countOfDoc buttons need only countOfDoc-1 clones.
        docBtn.Add( doc.GetComponent<GuiButton>() );
        docs.Add( doc.transform );
        for(int i=1; i<countOfDoc; i++){
            GameObject _doc = Instantiate(doc, Vector3.zero, Quaternion.identity) as GameObject;
            // With colLimit 7 and distance 60, i=3 gives (40,0) and i=8 wraps to (-80,-35).
            float _x = -140 + i % colLimit * distance;
            float _y = -35 * ( i / colLimit );
            _doc.transform.parent = transform;
            _doc.transform.localPosition = new Vector3( _x, _y, 0 );
            _doc.transform.localScale = doc.transform.localScale;
            _doc.name = "" + i;
            GuiButton _docBtn = _doc.GetComponent<GuiButton>();
            docBtn.Add( _docBtn );
            docs.Add(_doc.transform);
        }

        foreach(GuiButton _docBtn in docBtn){
            _docBtn.FillButtonRect();
        }
    }
}

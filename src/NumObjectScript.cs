using UnityEngine;

/**
 * 数字显示 (shows an integer; -1 shows nothing)
 */
public class NumObjectScript : MonoBehaviour {
    public GUIText numText;

    public void setValue( int _value ){
        numText.text = _value == -1 ? string.Empty : _value.ToString();
    }
}

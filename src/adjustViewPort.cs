using UnityEngine;

public class adjustViewPort {
    /// <summary>
    /// The largest rect of aspect w:h centred on the screen, in GUI pixels (origin top-left).
    /// </summary>
    public static Rect getGUIRect(int w, int h){
        float _scale = Mathf.Min( (float)Screen.width / w, (float)Screen.height / h );
        float _width = w * _scale;
        float _height = h * _scale;
        return new Rect( ( Screen.width - _width ) * 0.5f, ( Screen.height - _height ) * 0.5f, _width, _height );
    }
}

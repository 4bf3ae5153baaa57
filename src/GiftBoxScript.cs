using UnityEngine;

/**
 * 礼物框 (shows one gift: its icon and count)
 */
public class GiftBoxScript : MonoBehaviour {
    public GUITexture icon;
    public NumObjectScript num;

    public void initWithValue( DayGiftBox.GiftType _type, int _count, bool _showCount ){
        string _path = DayGiftBox.GetBoxIconResourcesPath( _type );
        if( _path != string.Empty ){
            icon.texture = Resources.Load( _path.Replace( "Resources/", string.Empty ), typeof(Texture2D) ) as Texture2D;
        }else{
            icon.texture = null;
        }
        initWithCount( _count, _showCount );
    }

    /// <summary>
    /// _showCount false leaves the count blank.
    /// </summary>
    public void initWithCount( int _count, bool _showCount ){
        num.setValue( _showCount ? _count : -1 );
    }
}

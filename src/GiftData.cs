/**
 * 礼物资料 (one gift, read from "type,count")
 */
public class GiftData {
    public DayGiftBox.GiftType giftType = DayGiftBox.GiftType.NullType;
    public int count;

    /// <summary>
    /// "102,888" gives Coin x 888; anything but exactly two integers gives false.
    /// </summary>
    public bool init( string _data ){
        string[] _temp = _data.Split( ',' );
        int _type;
        if( _temp.Length != 2 || !int.TryParse( _temp[0], out _type ) || !int.TryParse( _temp[1], out count ) ){
            return false;
        }
        giftType = (DayGiftBox.GiftType)_type;
        return true;
    }
}

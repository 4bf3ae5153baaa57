/*
 * Fills an actor info panel from the static ActorValue table and the player's saved actor data.
 * SetInfor restarts the panel animation, stores the actor name and schedules UpdateInforBox with
 * Invoke after the given delay; inited stays false until that update completes. UpdateInforBox
 * sets the level, stars, description, skill text, buy button and patch progress, with separate
 * branches for actors that have saved data and those that do not. The static helpers translate
 * between actor names, table rows and the id in column 1.
 */
using UnityEngine;

public class ActorInforBox : MonoBehaviour
{

	    #region animation & basic infor
    public Animation selfAnimation;
    public GUITexture _texture;
    public Texture[] _loginTextur;
    public Texture[] _iconTexture;
    public GUIText _levelText;
    public GUIText _skillText;
    public GUITexture _patchIcon;
    public GUIText _patchText;
    public string _actor = string.Empty;
    public int _level;
    public int _coin;
    public int _gold;
    public int _dollar;
    /// <summary>
    /// Read from column 9; a value of -1 or below means the panel shows no patch.
    /// </summary>
    public int _patchId = -1;
    public int _patchCount = 10000;
    public bool _canBuyPatch;
    public GameObject btnBuy;
    public GUITexture textureOfBtnBuy;
    public NumObjectScript numOfBtnBuy;
    public Transform lockIcon;
    public GuiButton lockBtn;
    public Transform freePlayBox;
    public GiftBoxScript freePlay;

    public bool inited = false;
    #endregion

    #region star control
    public GUITexture[] starTexture;    
    #endregion

    
    #region static infor for all actors + supporting functions.
    /// <summary>
    /// Row order is not id order: Actor_004 sits in row 3 with id 4, and Actor_005 sits in row 4
    /// with id 3. For those two actors, GetActorIndex and GetActorId return different numbers.
    /// </summary>
    public static string[,] ActorValue = new string[,]
    {
        //0 name,   1 id,     2 type, 3 value,4 unit,     5 item, 6 value, 7 discribe, 8 star,
        //  9 patch id, 10 count for patch, 11 icon id for share url
        {"Actor_001_RedFrog" , "0","FREE" , "0", "", "NULL", "" , "", "1" , "-1", "0", "0"},

        {"Actor_002_XiongMao" , "1","DOLLAR", "12", "元", "REPLAY", "1", "免费复活1次"  , "3", "-401", "130", "2"},
        {"Actor_003_Dog" , "2","DOLLAR", "12", "元", "POWER", "0.2", "获得能量+20%"  , "3", "-402", "130", "1"},
        {"Actor_004_KaiTe" , "4","DOLLAR", "12", "元", "XCHANGE", "1", "免费变身1次" , "3", "-403", "130", "4"},
        {"Actor_005_YaXiaoBai" , "3","DOLLAR", "12", "金币", "FLY", "1", "自动飞行"  , "3", "-404", "130", "5"},

        {"Actor_001_RedFrog_Halloween" , "5","DOLLAR", "12", "元", "IMPACT", "1", "抵挡一次撞击"  , "1", "405", "130", "0"},

        {"Actor_006_HaiTun_Y" , "6","DOLLAR", "12", "元", "ROLL", "1", "自动滚动"  , "3", "-401", "130", "0"},
        {"Actor_001_RedFrog_OldVers" , "7", "DOLLAR", "12", "", "NULL", "" , "", "2", "-1", "0", "0"},
        
    };//end of ActorValue

    /// <summary>
    /// _id must match column 0 of a row, because UpdateInforBox looks the name up there.
    /// </summary>
    public void SetInfor(string _id, bool _animation = true, float _delay = 0f)
    {
        this.inited = false;

        if (_animation && this.selfAnimation)
        {
            if (this.selfAnimation.isPlaying)
            {
                this.selfAnimation.Stop();
            }
            this.selfAnimation.Play();
        }
        _actor = _id;

        Invoke("UpdateInforBox", _delay);
    }

    public void SetInfor(int _id, bool _animation = true, float _delay = 0f)
    {
        this.inited = false;

        if (_animation && this.selfAnimation)
        {
            if (this.selfAnimation.isPlaying)
            {
                this.selfAnimation.Stop();
            }
            this.selfAnimation.Play();
        }

        // A numeric id (column 1) becomes the actor's name, which UpdateInforBox matches against
        // column 0.
        _actor = GetActorName(_id);

        Invoke("UpdateInforBox", _delay);
    }
    #endregion


	/// <summary>
	/// Requires _actor to name a row in ActorValue. The login texture is chosen by the column 1 id,
	/// while every table read uses the row index.
	/// </summary>
	public void UpdateInforBox()
	{
		int id = GetActorIndex(_actor);
		_texture.texture = _loginTextur[GetActorId(_actor)];

		PlayerPref pref = PlayerPref.identity();
		ActorData data = pref.prefData.GetActor(_actor);

		bool showBuy = true;

		// Reset so values from a previously shown actor do not carry into the buy button.
		_level = 0;_coin = 0;_gold = 0;_dollar = 0;

		_patchId = int.Parse(ActorValue[id, 9]);
		_patchCount = int.Parse(ActorValue[id, 10]);

		if (data != null)
		{
			lockIcon.gameObject.active = false;
			freePlayBox.gameObject.SetActiveRecursively(false);
			// Actors with saved data above level 4 get no buy button.
			_level = data.level;
			if (_level > 4)
			{
				showBuy = false;
			}
			else
			{
				_coin = pref.prefData.GetLVUPByCoin(_level);
				_gold = pref.prefData.GetLVUPByGold(_level);
			}
		}
		else
		{
			// Without saved data, the table's star count from column 8 is shown as the level.
			_level = int.Parse(ActorValue[id, 8]);

			lockIcon.gameObject.active = true;
			lockBtn.FillButtonRect();

			//>> free play.
			int num = pref.prefData.GetItem((int)DayGiftBox.GiftType.FreePlay);
			// A positive count of the FreePlay item shows the free-play box with that count.
			if (num > 0)
			{
				freePlayBox.gameObject.SetActiveRecursively(true);
				freePlay.initWithCount(num, true);
			}
			else
			{
				freePlayBox.gameObject.SetActiveRecursively(false);
			}

			//>> price.
			if (ActorValue[id, 2] == "GOLD")
			{
				// Column 2 decides which single currency field gets the price from column 3; FREE
				// rows leave all of them at 0.
				_gold = int.Parse(ActorValue[id, 3]);
			}
			else if (ActorValue[id, 2] == "COIN")
			{
				_coin = int.Parse(ActorValue[id, 3]);
			}
			else if (ActorValue[id, 2] == "DOLLAR")
			{
				_dollar = int.Parse(ActorValue[id, 3]);
			}
		}


		//>> star
		for (int i = 0; i < starTexture.Length; i++)
		{
			// Index 3 marks a star within the level and index 2 a star beyond it, so level 3 with
			// five stars gives 3, 3, 3, 2, 2.
			starTexture[i].texture = _iconTexture[2 + ((_level > i) ? 1 : 0)];
		}

		//>> info
		string infoText = string.Format("\n{0}", ActorValue[id, 7]);
		string noticeText = string.Empty;

		// Levels 1 to 4 use the first text with 20, 40, 80 or 160, and level 5 uses the second
		// text with 160. Level 0 and levels 6 and above leave the text empty.
		if (_level > 0 && _level < 6)
		{
			int skillValue = 0;

			if( _level <= 1 ) skillValue = 20;
			else if( _level == 2 ) skillValue = 40;
			else if( _level == 3 ) skillValue = 80;
			else if( _level >= 4 ) skillValue = 160;

			if (_level <= 4)
			{
				noticeText = string.Format("升级後:\n酷变可持续{0}秒", skillValue);
			}
			else
			{
				noticeText = string.Format("酷变可持续{0}秒", 160);
			}
		}

		_levelText.text = infoText;
		_skillText.text = noticeText;

		btnBuy.SetActiveRecursively(showBuy);
		if (showBuy)
		{
			// Gold takes priority over coin, and coin over dollar, for the button icon and number.
			if (_gold > 0)
			{
				textureOfBtnBuy.texture = _iconTexture[0];
				this.numOfBtnBuy.setValue(this._gold);
			}
			else if (_coin > 0)
			{
				textureOfBtnBuy.texture = _iconTexture[1];
				this.numOfBtnBuy.setValue(this._coin);
			}
			else if (_dollar > 0)
			{
				textureOfBtnBuy.texture = _iconTexture[4];
				this.numOfBtnBuy.setValue(this._dollar);
			}

			//>> patch
			if ((data != null) || (_patchId <= -1))
			{
				// Actors with saved data, and rows whose patch id is -1 or below, show no patch.
				_patchIcon.texture = null;
				_patchText.text = string.Empty;
				_canBuyPatch = false;
			}
			else if (_patchId > -1)
			{
				//set icon 使用免费道具
				int val = pref.prefData.GetSPItem(_patchId);
				// The patch id is cast to DayGiftBox.GiftType to look up its icon path.
				string path = DayGiftBox.GetBoxIconResourcesPath((DayGiftBox.GiftType)_patchId);

				if (path != string.Empty)
				{
					// Resources.Load takes a path relative to a Resources folder, so the
					// Resources/ prefix is stripped.
					Texture2D _icon = Resources.Load(path.Replace("Resources/",string.Empty), typeof(Texture2D)) as Texture2D;
					_patchIcon.texture = _icon;

					_patchText.text = val + "/" + _patchCount;
					// Example: a row whose column 10 holds 130 sets _canBuyPatch once the stored
					// count reaches 130 or more.
					_canBuyPatch = (val >= _patchCount);
				}
			}
		}
		else
		{
			_patchIcon.texture = null;
			_patchText.text = string.Empty;
			_canBuyPatch = false;
		}

		// Signals callers that the panel now reflects _actor.
		this.inited = true;
	}

    //can modify into animation type if you wish.
    //this funtion is for locked actor.
    public void HoldInforBox(bool _hold)
    {
        // Shifts the panel 250 units right when _hold is true and returns it to the origin
        // otherwise.
        if (_hold)
        {
            this.transform.localPosition = new Vector3(250, 0, 0);
        }
        else
        {
            this.transform.localPosition = new Vector3(0, 0, 0);
        }
    }

    #region static funtion
    /// <summary>
    /// Returns the row index of _name, or -1 when it is absent.
    /// </summary>
    public static int GetActorIndex(string _name)
    {
        for (int i = 0; i < ActorValue.GetLength(0); i++)
        {
            if (ActorValue[i, 0] == _name)
            {
                return i;
            }
        }
        return -1;
    }
    
    /// <summary>
    /// Converts a row index to its column 1 id; for example, row 3 gives 4.
    /// </summary>
    public int GetActorIdByActorVlaue(int _index)
    {
    	return int.Parse(ActorValue[_index,1]);
    }
    
    public static int GetActorId(string _name)
    {
        for (int i = 0; i < ActorValue.GetLength(0); i++)
        {
            if (ActorValue[i, 0] == _name)
            {
                return int.Parse(ActorValue[i, 1]);
            }
        }
        return -1;
    }
    
    /// <summary>
    /// Parses column 1 of each row until a match is found; an unknown id gives an empty name.
    /// </summary>
    public static string GetActorName(int _id)
    {
        for (int i = 0; i < ActorValue.GetLength(0); i++)
        {
            if (int.Parse(ActorValue[i, 1]) == _id)
            {
                return ActorValue[i, 0];
            }
        }
        return string.Empty;
    }
    
    /// <summary>
    /// Returns column 11 as text, or "0" for unknown names.
    /// </summary>
    public static string GetActorIconId(string _name)
    {
        for (int i = 0; i < ActorValue.GetLength(0); i++)
        {
            if (ActorValue[i, 0] == _name)
            {
                return ActorValue[i, 11];
            }
        }
        return "0";
    }
    #endregion
}

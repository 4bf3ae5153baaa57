/*File
	InputMapper.cs	v1.0
	変更	2014.10.09
*/

using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class InputMapper {
	#region static に始動する初期化処理
	/// <summary>
	/// Runs once on first use. A map saved in PlayerPrefs wins; otherwise the device defaults are
	/// built without saving, so they are rebuilt at each launch until a saving call stores a map.
	/// </summary>
	static InputMapper( ) {
		axisMap   = new Dictionary<string, string>( );
		buttonMap = new Dictionary<string, string>( );

		string saveBind;

		// axis
		if( !string.IsNullOrEmpty( saveBind = PlayerPrefs.GetString( "InputMapper_axis" ) ) ) {
			loadDictionary( axisMap, saveBind );
		}
		else {
			setDeviceDefaultAxisMap( );
		}
		// button
		if( !string.IsNullOrEmpty( saveBind = PlayerPrefs.GetString( "InputMapper_button" ) ) ) {
			loadDictionary( buttonMap, saveBind );
		}
		else {
			setDeviceDefaultButtonMap( );
		}
	}
	#endregion
	#region データ保存用プロパティ
	static string ButtonMapStorage {
		get { return PlayerPrefs.GetString( "InputMapper_button" ); }
		set { PlayerPrefs.SetString( "InputMapper_button", value ); }
	}
	#endregion
	#region 動作するメソッド群
	#region 入力名の変換
	//
	// axis
	//
	public static string translateAxis( string axisName ) {
		string target;
		// Names without a mapping pass through unchanged, so any plain Input name also works.
		return axisMap.TryGetValue( axisName, out target ) ? target : axisName;
	}
	public static void setTranslateAxis( string axisName, string targetName, bool saveFlag = true ) {
		// Adds the entry or overwrites it; with saveFlag, the whole map is written back.
		if( axisMap.ContainsKey( axisName ) == false ) {
			axisMap.Add( axisName, targetName );
		}
		else {
			axisMap[axisName] = targetName;
		}
		if( saveFlag ) {
			PlayerPrefs.SetString( "InputMapper_axis", saveDictionary( axisMap ) );
		}
	}
	public static float GetAxis( string axisName ) {
		return Input.GetAxis( translateAxis( axisName ) );
	}
	public static float GetAxisRaw( string axisName ) {
		return Input.GetAxisRaw( translateAxis( axisName ) );
	}
	//--
	// button
	//
	public static string translateButton( string buttonName ) {
		string target;
		return buttonMap.TryGetValue( buttonName, out target ) ? target : buttonName;
	}
	public static void setTranslateButton( string buttonName, string targetName, bool saveFlag = true ) {
		if( buttonMap.ContainsKey( buttonName ) == false ) {
			buttonMap.Add( buttonName, targetName );
		}
		else {
			buttonMap[buttonName] = targetName;
		}
		if( saveFlag ) {
			PlayerPrefs.SetString( "InputMapper_button", saveDictionary( buttonMap ) );
		}
	}
	public static bool GetButton( string buttonName ) {
		return Input.GetButton( translateButton( buttonName ) );
	}
	public static bool GetButtonDown( string buttonName ) {
		return Input.GetButtonDown( translateButton( buttonName ) );
	}
	public static bool GetButtonUp( string buttonName ) {
		return Input.GetButtonUp( translateButton( buttonName ) );
	}
	#endregion

	//---- 文字列から Dictionary<string,string> を復元する。
	static void loadDictionary( Dictionary<string, string> mapDict, string mapStr ) {
		// Parses repeated key=(value); pairs: "Fire3=(Fire4);Fire7=(Fire3);" yields two entries.
		// Keys and values must not contain "=(" or ");" to survive the round trip.
		int baseIndex, middleIndex;
		int wholeLength = mapStr.Length;

		baseIndex = 0;
		while( baseIndex < wholeLength ) {
			// Stops when no separator remains or the key would be empty, since a match at
			// baseIndex also fails the test.
			if( ( middleIndex = mapStr.IndexOf( "=(", baseIndex ) ) <= baseIndex ) {
				// 区切りが見つからない
				break;
			}

			string paramName;
			string paramValue;

			// paramName 解析 -> Dictionary<string, string> の key
			paramName = mapStr.Substring( baseIndex, ( middleIndex - baseIndex ) );

			// start at  「(」next
			baseIndex = ( middleIndex + 2 );

			// paramValue 解析 -> Dictionary<string, string> の data
			if( ( middleIndex = mapStr.IndexOf( ");", baseIndex ) ) < 0 ) {
				// not found -> all shift
				middleIndex = wholeLength;
			}
			// A missing ");" makes the value run to the end of the string; a repeated key makes
			// Add throw.
			paramValue = mapStr.Substring( baseIndex, ( middleIndex - baseIndex ) );

			// good work end
			mapDict.Add( paramName, paramValue );

			// start at ")" next
			baseIndex = ( middleIndex + 2 );
		}
	}

	static string saveDictionary( Dictionary<string, string> mapDict ) {
		const string WORD_DELIMITER = "=(";    /* 連結子文字列[=(] */
		const string WORD_END = ");";          /* 範囲文字[);] */

		// An empty map is saved as an empty string, which the static constructor treats as nothing
		// saved and replaces with device defaults.
		if( mapDict.Count == 0 ) {
			return string.Empty;
		}

		StringBuilder buf = new StringBuilder( );

		foreach( KeyValuePair<string, string> pair in mapDict ) {
			buf.Append( pair.Key );
			buf.Append( WORD_DELIMITER );
			buf.Append( pair.Value );
			buf.Append( WORD_END );
		}

		return buf.ToString( );
	}

	static void setDeviceDefaultAxisMap( ) {
		// NONE(現在は固定設定が無い)
	}

	static void setDeviceDefaultButtonMap( ) {
		// On the matched device model, Fire3 to Fire8 are remapped among themselves, without
		// saving.
		if( SystemInfo.deviceModel.Contains( "NVIDIA SHIELD" ) ) {
			// NVIDIAデバイス特有の配置設定
			setTranslateButton( "Fire3", "Fire4", false );
			setTranslateButton( "Fire4", "Fire5", false );
			setTranslateButton( "Fire5", "Fire7", false );
			setTranslateButton( "Fire6", "Fire8", false );
			setTranslateButton( "Fire7", "Fire3", false );
			setTranslateButton( "Fire8", "Fire6", false );
		}
	}
	#endregion
	#region メンバ変数
	/// <summary>
	/// Map from logical name to Input axis or button name; both maps are filled once by the static
	/// constructor.
	/// </summary>
	static Dictionary<string, string> axisMap;
	static Dictionary<string, string> buttonMap;
	#endregion
}

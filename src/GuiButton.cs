/*
 * Turns a GUITexture into a pressable button. Each Update scales buttonRect, which is authored in
 * a 640x960 layout relative to rectAnchor, to screen pixels through adjustViewPort.getGUIRect. It
 * then lets one input own the press: a touch, the left mouse button when there are no touches, or
 * the InputMapper button named by inputAxisName. The owner id carries over in lastFingerId, and a
 * change of press state swaps the texture, scale and colour and raises onButtonEvent.
 * GetButtonDown, GetButtonUp and GetButtonPress read the flags set by that frame's Update, and
 * Awake must run first to record the defaults that a release restores.
 */
using System;

using UnityEngine;

[AddComponentMenu("gui control/GuiButton")]
public class GuiButton : MonoBehaviour
{
	public const int BASE_GUI_WIDTH = 640;
	public const int BASE_GUI_HEIGHT = 960;

	/// <summary>
	/// Owner ids kept in lastFingerId; the negative values mark no owner and the non-touch sources,
	/// while touch fingerIds are stored as they are.
	/// </summary>
	private const int FINGERID_NONE = -1;
	private const int FINGERID_MOUSE = -2;
	private const int FINGERID_INPUTAXIS = -3;

	// ボタンが押された時の処理
	public delegate void ButtonDownChangeDelegate(GuiButton button);
	/// <summary>
	/// Raised from Update on both press and release while input is accepted, so handlers tell the
	/// two apart with GetButtonDown or GetButtonUp.
	/// </summary>
	public event ButtonDownChangeDelegate onButtonEvent;

	public Texture2D upTexture;
	public Texture2D downTexture;
	public Texture2D disableTexture;

	public Rect buttonRect;
	public TextAnchor rectAnchor;

	public GUITexture guiTextureComponent;

	public Texture2D[] _textureGroup;

	public string inputAxisName = null;

	private bool swapUpDownTexture = false;

	private bool ignoreInput = false;

	// GUI 座標からウィンドウ表示に変換する。
	// 左上(0,0) , 右下(width-1, height-1)
	public static void anchorToOffset(TextAnchor anchor, out int baseX, out int baseY)
	{
		// Gives the anchor's screen-pixel point with y growing downward; centres use integer
		// halves, so a 1081-pixel-wide screen gives baseX 540.
		switch (anchor) {
				// 上部
			case TextAnchor.UpperLeft:
				baseY = 0;
				baseX = 0;
				break;
			case TextAnchor.UpperCenter:
				baseY = 0;
				baseX = Screen.width / 2;
				break;
			case TextAnchor.UpperRight:
				baseY = 0;
				baseX = Screen.width;
				break;
				// 中部
			case TextAnchor.MiddleLeft:
				baseY = Screen.height / 2;
				baseX = 0;
				break;
			case TextAnchor.MiddleCenter:
				baseY = Screen.height / 2;
				baseX = Screen.width / 2;
				break;
			case TextAnchor.MiddleRight:
				baseY = Screen.height / 2;
				baseX = Screen.width;
				break;
				// 下部
			case TextAnchor.LowerLeft:
				baseY = Screen.height;
				baseX = 0;
				break;
			case TextAnchor.LowerCenter:
				baseY = Screen.height;
				baseX = Screen.width / 2;
				break;
			case TextAnchor.LowerRight:
				baseY = Screen.height;
				baseX = Screen.width;
				break;
			default:
				// NOT REACHED ! ユーザが指定するものとして、エラー処理しない
				baseY = 0;
				baseX = 0;
				break;
		}
	}

	public static Vector2 getGUIScale()
	{
		// Per-axis factor from the 640x960 base to the rect adjustViewPort returns; a 1280x1920
		// rect gives (2, 2).
		Rect guiRect = adjustViewPort.getGUIRect(BASE_GUI_WIDTH, BASE_GUI_HEIGHT);
		return new Vector2(guiRect.width / BASE_GUI_WIDTH, guiRect.height / BASE_GUI_HEIGHT);
	}

	/// <summary>
	/// Example: MiddleCenter on 1280x1920 with scale (2, 2) turns (-50, -20) into (640-100, 960-40)
	/// = (540, 920).
	/// </summary>
	public static Vector2 transformPoint(Vector2 unscalePos, Vector2 scaleVector, TextAnchor anchor)
	{
		int baseX, baseY;

		anchorToOffset(anchor, out baseX, out baseY);

		return new Vector2(
			baseX + unscalePos.x*scaleVector.x,
			baseY + unscalePos.y*scaleVector.y);
	}

	/// <summary>
	/// Inverse of transformPoint for the same scale and anchor; a zero scale component gives an
	/// infinite or NaN coordinate from float division.
	/// </summary>
	public static Vector2 invTransformPoint(Vector2 scalePos, Vector2 scaleVector, TextAnchor anchor)
	{
		int baseX, baseY;

		anchorToOffset(anchor, out baseX, out baseY);

		return new Vector2(
			(scalePos.x-baseX) / scaleVector.x,
			(scalePos.y - baseY) / scaleVector.y);
	}

	/// <summary>
	/// Update uses this for hit testing: buttonRect (-100, -50, 200, 100) with scale (1.5, 1.5) and
	/// MiddleCenter on 960x1440 uses base (480, 720) and yields (330, 645, 300, 150).
	/// </summary>
	public static Rect transformRect(Rect unscaleRect, Vector2 scaleVector, TextAnchor anchor)
	{
		int baseX, baseY;

		anchorToOffset(anchor, out baseX, out baseY);

		return new Rect(
			baseX + unscaleRect.x*scaleVector.x,
			baseY + unscaleRect.y*scaleVector.y,
			unscaleRect.width*scaleVector.x,
			unscaleRect.height*scaleVector.y);
	}

	/// <summary>
	/// Same anchors as fractions of the screen with y growing upward, so Upper is 1 and Lower is 0;
	/// FillButtonRect works in these units.
	/// </summary>
	public static void anchorToScreenSpace(TextAnchor anchor, out float baseX, out float baseY)
	{
		switch (anchor) {
			case TextAnchor.UpperLeft:
				baseY = 1.0f;
				baseX = 0.0f;
				break;
			case TextAnchor.UpperCenter:
				baseY = 1.0f;
				baseX = 0.5f;
				break;
			case TextAnchor.UpperRight:
				baseY = 1.0f;
				baseX = 1.0f;
				break;
				// 中部
			case TextAnchor.MiddleLeft:
				baseY = 0.5f;
				baseX = 0.0f;
				break;
			case TextAnchor.MiddleCenter:
				baseY = 0.5f;
				baseX = 0.5f;
				break;
			case TextAnchor.MiddleRight:
				baseY = 0.5f;
				baseX = 1.0f;
				break;
				// 下部
			case TextAnchor.LowerLeft:
				baseY = 0.0f;
				baseX = 0.0f;
				break;
			case TextAnchor.LowerCenter:
				baseY = 0.0f;
				baseX = 0.5f;
				break;
			case TextAnchor.LowerRight:
				baseY = 0.0f;
				baseX = 1.0f;
				break;
			default:
				// NOT REACHED ! ユーザが指定するものとして、エラー処理しない
				baseY = 0.0f;
				baseX = 0.0f;
				break;
		}
	}

	// 1-Pixel-in-GUIと同じ座標系のRectをインスペクタへの入力と逆に描画用の座標系へ展開する
	public static Rect ScaleRectToPixelInsert(Rect srcRect, Vector2 scaleVector)
	{
		// Only scales and negates y: (10, 20, 30, 40) with scale (2, 2) gives (20, -40, 60, 80).
		return new Rect(
			srcRect.x * scaleVector.x,
			-srcRect.y * scaleVector.y,
			srcRect.width * scaleVector.x,
			srcRect.height * scaleVector.y
			);
	}
	
	/// <summary>
	/// 基準画面解像度で定義した座標やサイズを、指定したRectの大きさに合わせて変換する。
	/// </summary>
	public static Rect ScaleRect(Rect srcRect, Rect multiRect)
	{
		// Example: (64, 96, 128, 192) against a 1280x1920 rect doubles every value to (128, 192,
		// 256, 384).
		return new Rect(
			srcRect.x * multiRect.width /BASE_GUI_WIDTH,
			srcRect.y * multiRect.height /BASE_GUI_HEIGHT,
			srcRect.width * multiRect.width /BASE_GUI_WIDTH,
			srcRect.height * multiRect.height /BASE_GUI_HEIGHT
			);
	}
	
	// StartやOnDisableの呼び出されるタイミングが異なるのでAwakeで
	// ボタンは常にこのフラグを落として使用する
	private void Awake()
	{
		// 使用するGUITextureが省略された場合はこのオブジェクトの物を使用する
		if (guiTextureComponent == null) {
			// A GUITexture must be assigned or present on this GameObject, because the lines below
			// read it immediately.
			guiTextureComponent = guiTexture;
		}

		buttonDown = false;
		buttonDownChange = false;
		buttonUpInRect = false;
		// toggleButtonDown is cleared only here, so the check state survives disabling and
		// re-enabling.
		toggleButtonDown = false;

		lastFingerId = FINGERID_NONE;

		// OnGUIを呼ばれないようにするため
		this.useGUILayout = false;
		// Defaults are captured before any press changes them; releases, ScaleBack and
		// StopButtonAnimation restore from these.
		defineSize = guiTextureComponent.transform.localScale;
		defineColor = guiTextureComponent.guiTexture.color;
		definePosition = guiTextureComponent.transform.localPosition;
		swithIndex = 0;
	}

	// 無効にされた場合はボタンが押されたフラグを落とす
	void OnEnable()
	{
		// Drops any press held when the component was switched off, so a re-enabled button starts
		// released and does not keep tracking an old finger.
		buttonDown = false;
		buttonDownChange = false;
		buttonUpInRect = false;
		lastFingerId = FINGERID_NONE;
	}

	void OnDisable()
	{
		buttonDown = false;
		buttonDownChange = false;
		buttonUpInRect = false;
		lastFingerId = FINGERID_NONE;
	}

	public void SetEnable(bool enableFlag)
	{
		// Setting enabled also stops or resumes Update; switching on a disabled component on an
		// active object runs OnEnable here, which clears buttonDown before the texture below is
		// picked.
		this.enabled = enableFlag;

		if (enableFlag) {
			if (buttonChangeTexture) {
				// XOR with swapUpDownTexture picks the shown side: a pressed button with swap on
				// shows upTexture.
				guiTextureComponent.texture = 
					(buttonDown ^ swapUpDownTexture) ? downTexture : upTexture;
			}

			// Colours are halved to the same scale as downColor; guiTexture2 is optional and is
			// tinted alongside.
			guiTextureComponent.color = enableColor * 0.5f;
			if (guiTexture2) {
				guiTexture2.color = enableColor * 0.5f;
			}
		}
		else {
			if (buttonChangeTexture) {
				guiTextureComponent.texture = disableTexture;
			}

			guiTextureComponent.color = disableColor * 0.5f;
			if (guiTexture2) {
				guiTexture2.color = disableColor * 0.5f;
			}
		}
	}

	public void SetInputEnable(bool enableInputFlag)
	{
		ignoreInput = !enableInputFlag;
	}

	public bool GetInputEnable()
	{
		return !ignoreInput;
	}

	void Update()
	{
		// 押しているとき、フレームに最初に見つかった fingerId (FINGERID_NONE以外) を記録
		int newFingerId = FINGERID_NONE;
		// Set only on a release frame, then copied into buttonUpInRect for GetButtonPress.
		bool releaseInRect = false;

		// While input is ignored, newFingerId stays none, so a held button reads as released this
		// frame, yet the event below is not raised.
		if (ignoreInput == false) {
			Vector2 guiScale = getGUIScale();
			// Recomputed every frame, so changes in screen size are followed.
			Rect rect = transformRect(buttonRect, guiScale, rectAnchor);

			if (Input.touchCount > 0) {
				// ボタンが押されている場合はその指を識別する
				for (int i = 0; i < Input.touchCount; i++) {
					Touch touch = Input.GetTouch(i);
					// Touch positions start at the bottom-left; flipping y matches the top-left
					// rect from transformRect.
					Vector2 guiPosition = new Vector2(touch.position.x, Screen.height - touch.position.y);

					// タッチが開始されたとき、ボタン範囲内の指なら識別に
					// 移動中、以前押されていた指なら識別に
					if ( (touch.phase == TouchPhase.Began && rect.Contains(guiPosition))
						|| ((touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
							&& (lastFingerId == touch.fingerId))) {
						// The finger that already owns the button wins over new ones; otherwise
						// the first qualifying touch in the list is kept. With finger 3 starting
						// inside and tracked finger 5 moving, newFingerId ends as 5.
						if (newFingerId == FINGERID_NONE || touch.fingerId == lastFingerId) {
							newFingerId = touch.fingerId;
						}
					}
					else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
						// 指をあげた場所がボタン内であれば releaseInRect = true にしている
						if (lastFingerId == touch.fingerId) {
							releaseInRect = rect.Contains(guiPosition);
							newFingerId = FINGERID_NONE;
							// Leaving the loop stops a later touch from taking over in the release
							// frame; a new finger found earlier is dropped as well.
							break;
						}
					}
				}
			}

			// The mouse counts only when there are no touches. Once it owns the button, it stays
			// the owner while held, even after the cursor leaves the rect.
			if (Input.touchCount == 0 && Input.GetMouseButton(0)) {
				Vector2 mousePosition = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);

				// マウスの左ボタンを押し込んだとき、ボタン範囲内ならば識別に
				// マウスの左ボタンが押下中で移動中、以前押されていたら識別に
				if ((Input.GetMouseButtonDown(0) && rect.Contains(mousePosition))
					|| (lastFingerId == FINGERID_MOUSE)) {
					if (newFingerId == FINGERID_NONE || lastFingerId == FINGERID_MOUSE) {
						newFingerId = FINGERID_MOUSE;
					}
				}
			}
			else
			if (Input.GetMouseButtonUp(0) && lastFingerId == FINGERID_MOUSE) {
				// 指をあげた場所がボタン内であれば releaseInRect = true にしている
				Vector2 mousePosition = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
				// Where the cursor is on the frame GetMouseButtonUp reports decides
				// buttonUpInRect.
				releaseInRect = rect.Contains(mousePosition);
				newFingerId = FINGERID_NONE;
			}

			bool inputAxis = (String.IsNullOrEmpty(inputAxisName) == false) ? InputMapper.GetButton(inputAxisName) : false;

			if (inputAxis) {
				// The mapped button takes ownership only if no touch or mouse did, unless it
				// already owned the press.
				if (newFingerId == FINGERID_NONE || lastFingerId == FINGERID_INPUTAXIS) {
					newFingerId = FINGERID_INPUTAXIS;
				}
			}
			else
			if (lastFingerId == FINGERID_INPUTAXIS) {
				// Releasing the mapped button has no position, so it always counts as inside the
				// rect.
				releaseInRect = true;
				newFingerId = FINGERID_NONE;
			}
		}

		//-----

		// ボタンが押されているか
		bool lastButtonDown = buttonDown;
		// A handover between owners in one frame, such as mouse to mapped button, keeps buttonDown
		// true and so registers no change.
		buttonDown = !(newFingerId == FINGERID_NONE);

		// 状態が変化した
		buttonDownChange = !(lastButtonDown == buttonDown);

		// 上記判定結果をメンバ変数へ保存
		lastFingerId = newFingerId;

		// 「動的に存在するテクスチャ」と「インスペクタから設定可能なテクスチャ」を切り替える機能
		if (buttonDownChange) {
			// 押しているテクスチャと押していないテクスチャを切り替える
			if (!buttonSwitch && buttonChangeTexture) {
				// With buttonSwitch set, a press flips switchTexture below instead of showing the
				// up or down texture.
				guiTextureComponent. texture = (
					(buttonDown ^ swapUpDownTexture) ?
						downTexture : upTexture);
			}

			if (buttonDown) {
				// 押されていた
				buttonDownStartTime = Time.realtimeSinceStartup;
				// The start is taken in real time, so GetButtonPress timing ignores
				// Time.timeScale; the frame counter then grows once per further held frame.
				buttonDownFrame = 0;

				// チェックボタン動作用
				toggleButtonDown = !toggleButtonDown;

				// ボタンタップ機能
				if (buttonSwitch == true)
				{
					// Alternates between 0 and 1, so switchTexture needs at least two entries when
					// buttonSwitch is set.
					swithIndex =
						(swithIndex + 1) % 2;

					// テクスチャを切り替える
					guiTextureComponent.texture =
						switchTexture[swithIndex];
				}

				if (buttonDownScale) {
					// Scales from the captured default rather than the current scale, so repeated
					// presses do not keep growing the texture.
					guiTextureComponent.transform.localScale =
						Vector3.Scale( defineSize, scaleSize );
				}

				if (buttonDownColor) {
					guiTextureComponent.transform.guiTexture.color = downColor;
				}
			}
			else {
				// 離された
				// このタイミングでは、ボタン範囲内を示す
				buttonUpInRect = releaseInRect;

				if (buttonDownScale) {
					guiTextureComponent.transform.localScale =
						defineSize;
				}

				if (buttonDownColor) {
					guiTextureComponent.transform.guiTexture.color = defineColor;
				}
			}
		}
		else if (buttonDown) {
			// 押し続けているフレーム数
			buttonDownFrame += 1;
		}

		//------

		// ボタンが押されたときにイベントを発行する
		if (buttonDownChange && ignoreInput == false) {
			// Fires on press and release alike; GetButtonDown and GetButtonUp are already valid
			// inside the handler.
			if (onButtonEvent != null) {
				onButtonEvent(this);
			}
		}

		// アニメーションがあるならば
		if (buttonAnimation == true){
			// Runs apart from presses. With animSpeed 0.2, the texture steps every 0.2 s of
			// fixedTime through _textureGroup, going 0, 1, 2, 0 for three textures. The group must
			// be non-empty when buttonAnimation is set.
			if (Time.fixedTime >= animTime + animSpeed)
			{
				animIndex = (animIndex + 1) % _textureGroup.Length;
				animTime = Time.fixedTime;
				guiTextureComponent.texture = _textureGroup[animIndex];
			}
		}
	}

	//-- ボタン切替

	public void ChangeButtonSwitchIndex()
	{
		// Advances swithIndex without changing the texture, flips buttonDown and passes the new
		// value to SetEnable, so a button that was down ends up disabled.
		swithIndex = (swithIndex + 1) % 2;
		buttonDown = !buttonDown;

		SetEnable(buttonDown);
	}

	//ボタンを切替えて、切替え先のボタンを有効にする
	public void ChangeButtonSwitchIndex( int _index )
	{
		// Stores the index as given rather than wrapping it, then marks the button down and
		// enabled.
		swithIndex = _index;
		buttonDown = true;

		SetEnable( buttonDown );
	}

	//ボタンを切替えて、切替え先のボタンを有効にして、テクスチャを切り替える
	public void ChangeButtonSwitchIndexAndTexture( int _index )
	{
		// Like the overload above, but also shows switchTexture[_index] when buttonSwitch is set;
		// _index must lie within that array.
		swithIndex = _index;
		buttonDown = true;

		if( buttonSwitch == true )
			{ guiTextureComponent.texture = switchTexture[swithIndex]; }

		SetEnable( buttonDown );
	}

	//-- GetButtonの派生機能

	public bool GetButtonDown()
	{
		// True only in the frame in which Update registered the press.
		return buttonDownChange && buttonDown;
	}

	public bool GetButton()
	{
		return buttonDown;
	}

	public bool GetButtonUp()
	{
		return buttonDownChange && !buttonDown;
	}

	public bool GetButtonPress()
	{
		// A tap is true on the release frame when the release was inside the rect and the press
		// lasted at most 0.5 s or at most four further frames; a 0.8 s hold whose counter reached
		// 3 still counts.
		return buttonDownChange && !buttonDown && buttonUpInRect &&
			((Time.realtimeSinceStartup - buttonDownStartTime <= 0.5f) ||
			 (buttonDownFrame <= 4));
	}

	//------

	public static Rect getGUIRect()
	{
		return adjustViewPort.getGUIRect(BASE_GUI_WIDTH, BASE_GUI_HEIGHT);
	}

	//---- プレファブからコピーしてリセットした場合にスケールやカラー設定を反映させる処理
	public void ScaleBack() {
		// Applies only when buttonDownScale is set, the only case in which a press changes the
		// scale.
		if( buttonDownScale )
		this.guiTextureComponent.transform.localScale =
			defineSize;
	}

	//---- 派生機能

	public Texture2D UpTexture
	{
		get { return upTexture; }
		set {
			upTexture = value;

			// The new texture shows at once only if the up side is on display; with swap on and
			// the button released, the down texture stays shown.
			if (buttonChangeTexture == true &&
				enabled == true &&
			   !(buttonDown ^ swapUpDownTexture)) {
				guiTextureComponent.texture = upTexture;
			}
		}
	}

	public Texture2D DownTexture
	{
		get { return downTexture; }
		set {
			downTexture = value;

			if (buttonChangeTexture == true &&
				enabled == true &&
				(buttonDown ^ swapUpDownTexture)) {
				guiTextureComponent.texture = downTexture;
			}
		}
	}

	public Texture2D DisableTexture
	{
		get { return disableTexture; }
		set {
			disableTexture = value;

			// Shown at once only while the component is disabled.
			if (buttonChangeTexture == true &&
				enabled == false) {
				guiTextureComponent.texture = disableTexture;
			}
		}
	}

	// チェックボタン
	public bool ToggleButtonDown
	{
		get { return toggleButtonDown; }
		set { toggleButtonDown = value; }
	}

	//上下ボタンが反転しているか?
	public bool SwapUpDownTexture
	{
		get { return swapUpDownTexture; }
		set {
			// Redraws only on a real change and only while buttonChangeTexture is set.
			if (swapUpDownTexture != value)
			{
				swapUpDownTexture = value;

				if (buttonChangeTexture == true)
				{
					// 表示テクスチャを更新
					guiTextureComponent.texture =
						(buttonDown ^ swapUpDownTexture) ? downTexture : upTexture;
				}
			}
		}
	}

	public Color EnableColor
	{
		get { return enableColor; }
		set {
			enableColor = value;

			// Only guiTextureComponent is recoloured here; guiTexture2 takes the colour at the
			// next SetEnable.
			if (enabled == true)
			{
				guiTextureComponent.color = enableColor * 0.5f;
			}
		}
	}

	public Color DisableColor
	{
		get { return disableColor; }
		set {
			disableColor = value;

			if (enabled == false)
			{
				guiTextureComponent.color = disableColor * 0.5f;
			}
		}
	}

	///////これより下はプロジェクト固体のためのもの///////////
	public bool buttonDownScale;
	private UnityEngine.Vector3 defineSize;
	public bool buttonDownColor;
	private UnityEngine.Color defineColor;
	public Vector3 definePosition;
	public bool buttonSwitch;
	/// <summary>
	/// Index into switchTexture; Update cycles it between 0 and 1.
	/// </summary>
	public int swithIndex;
	public Color enableColor = Color.white;
	public Color disableColor = Color.grey;
	public UnityEngine.GUITexture guiTexture2;
	public UnityEngine.Texture2D[] switchTexture;
	public bool buttonAnimation;
	/// <summary>
	/// The fixedTime of the last animation step.
	/// </summary>
	public float animTime;
	public float animSpeed = 0.2f;
	public int animIndex;
	public object buttonCustomId;

	//---　2014/01/28
	public UnityEngine.Vector3 scaleSize	= new Vector3( 1.2f, 1.2f, 1.2f );
	// 0-255 values scaled to 0-1 and halved, as a GUITexture draws 0.5 as the texture's own colour.
	public UnityEngine.Color downColor		= new Color( 100.0f, 100.0f, 100.0f, 255f ) * ( 0.5f / 255f );

	//---　2014/02/04
	public float _prevCenterX;
	public float _prevCenterY;
	/// <summary>
	/// Product of the parent scales, stored by FillButtonRect.
	/// </summary>
	public float _prevScaleX = 1.0f;
	public float _prevScaleY = 1.0f;
	/// <summary>
	/// FillButtonRect adds these to the local scale before the parent scales are applied.
	/// </summary>
	public float _additSizeWidth;
	public float _additSizeHeight;
	public Animation _animation = null;
	public Camera _targetCamera=null;
	public bool buttonChangeTexture = true;

	//---　同一frame内のフラグ処理用
	protected int lastFingerId = FINGERID_NONE;
	//-
	private bool buttonDown = false; //ボタンが押されているか
	private bool buttonDownChange = false; //ボタンが押されている、離されている状態が切り替わった
	private bool buttonUpInRect; //ボタンが離された位置が　ボタン範囲内
	//-
	private float buttonDownStartTime;
	private int buttonDownFrame;
	private bool toggleButtonDown;

	#region 座標処理
	//座標係数の回収
	[ContextMenu("Fill buttonRect")]
	public void FillButtonRect()
	{
		// Position and scale are screen fractions here; newWidth and newHeight hold the x and y
		// position.
		float newWidth	= transform.position.x;
		float newHeight	= transform.position.y;
		float scaleWidth		= transform.localScale.x + _additSizeWidth;
		float scaleHeight		= transform.localScale.y + _additSizeHeight;
		_prevScaleX = 1;
		_prevScaleY = 1;
		
		// Example: MiddleCenter gives base (0.5, 0.5); at position (0.5, 0.5) with scale 0.25 by
		// 0.1 and no parents, the rect becomes (-80, -48, 160, 96), centred with y growing
		// downward.
		float baseX, baseY;
		anchorToScreenSpace( rectAnchor, out	baseX, out	baseY );

		// Multiplies in the parent scales so the rect matches the drawn size; _prevScale keeps the
		// parent part alone.
		for( Transform p = transform.parent; p!= null; p = p.parent)
		{
			scaleWidth	*= p.localScale.x;
			scaleHeight *= p.localScale.y;
			_prevScaleX *= p.localScale.x;
			_prevScaleY	*= p.localScale.y;
		}
		//---
		buttonRect =
		new Rect( 
			Mathf.Round( (newWidth-baseX-  scaleWidth*0.5f)  *BASE_GUI_WIDTH	),
			Mathf.Round( (baseY-newHeight- scaleHeight*0.5f) *BASE_GUI_HEIGHT	),
			Mathf.Round( scaleWidth			* BASE_GUI_WIDTH	),
			Mathf.Round( scaleHeight		* BASE_GUI_HEIGHT	)
		);
	}
	#endregion

	[ContextMenu("Get World3DPosition")]
	public void GetWorld3DPosition() {
		// Needs _targetCamera assigned; logs the position read both as a screen point and as a
		// viewport point.
		Debug.Log( _targetCamera.name );
		Debug.Log( this.transform.position );
		Debug.Log( _targetCamera.ScreenToWorldPoint( this.transform.position ) );
		Debug.Log( this.transform.position );
		Debug.Log( _targetCamera.ViewportToWorldPoint( this.transform.position ) );
	}

	#region public animControl methods
	[ContextMenu("PlayButtonAnimation")]
	public void PlayButtonAnimation()
	{
		PlayButtonAnimation( true );
	}

	public void PlayButtonAnimation( bool _play )
	{
		// Playing needs _animation and does nothing without one; false always resets through
		// StopButtonAnimation.
		if( _play )
		{	if( _animation ) _animation.Play();}
		else
		{	StopButtonAnimation();}
	}

	//アニメーション再生中か?
	public bool IsPlayAnimation()
	{
		if( _animation )
		{	return _animation.isPlaying;}
		else
		{	return false;}
	}

	//	ボタンを初期状態に戻す
	public void StopButtonAnimation()
	{
		// Cancels any pending Invoke of this method so a scheduled stop does not run again, then
		// restores the position and scale captured in Awake.
		CancelInvoke("StopButtonAnimation");
		if( _animation ) _animation.Stop();
		this.guiTextureComponent.transform.localPosition =
			definePosition;
		this.guiTextureComponent.transform.localScale =
			defineSize;
	}
	#endregion
}

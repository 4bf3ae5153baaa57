/*
 * Plays a splash sequence that steps through the _loginTextur images, fading each one in with
 * LoginPage[0]'s FadeInAnimation and out by playing that clip backwards. Each image advances on a
 * timer or on a tap. Once the last image is reached, the final image is dimmed and either a
 * Zenvalia360 login runs, with its result sent to Logined, or ChangeScene is polled every 0.03 s.
 * ChangeScene loads the room or main scene once PluginManager reports initedChannelKey and
 * PlayerPref.identity() exists. The index field is shared across all these steps, with -1 meaning
 * the channel icon is on screen before the first image.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Loading_TouchController : TouchController {
	private Vector3 StartPoint_ = Vector3.zero;
	private Vector3 EndPoint_ = Vector3.zero;
	private Vector3 PrevPoint_ = Vector3.zero;
    public string NextLevel = "2Main";
    public UnityEngine.Animation[] LoginPage;

    private bool IsChangeLevel = false;
    private int index = 0;
    public GUITexture _texture;
    public Texture[] _loginTextur;
    public GUITexture _icon;
    public Texture[] _iconTexture;

    private bool IsFirstTouch_ = false;
	private bool IsFirstTochMove_ = false;
    private bool IsTouchButton_ = false;
    private float TouchedTime = 0;

    void Start ()
    {
        // For ApkIndex 8 the full view is requested before either start path runs.
        if(GameConfig.ApkIndex == 8){
            PaymentScript.identity().CallShowFullView("NULL");
        }
        // ApkIndex 1 and 5 first show _iconTexture[ApkIndex], so that array needs at least
        // ApkIndex+1 entries (6 for index 5). The first FadeIn then comes one second later. Its
        // timed FadeOut moves index from -1 to 0, and ChangeTexture then shows _loginTextur[0].
        if(GameConfig.ApkIndex != 1 && GameConfig.ApkIndex != 5){
            index = 0;
            _texture.texture = _loginTextur[index];
            _icon.texture = null;
            FadeIn();
        }else{
            index = -1;
            _texture.texture = null;
            _icon.texture = _iconTexture[GameConfig.ApkIndex];
            // Scales the GUITexture to the icon's pixel size, so a 128×64 icon becomes 128×64.
            _icon.transform.localScale = new Vector3(_icon.texture.width, _icon.texture.height, 1);
            Invoke("FadeIn", 1.0f);
        }

        Debug.Log("Start HappyQbot!!!");
    }
	
    void Update()
    {
        // Input is ignored while the icon is showing (index -1). It is also ignored after the last
        // image, since IsChangeLevel is only set when Next fails at the final index.
        if((IsChangeLevel && index == _loginTextur.Length - 1) || index == -1)
        {
            return;
        }

        // Both checks return false, so every frame that passes the guard reaches TouchGameScene.
        if(TouchButton() == false && InputButton() == false)
        {
            TouchGameScene();
        }
    }

    private bool TouchButton() {
        return false;
    }

    private bool InputButton() {
        return false;
    }

    //게임을 진행하기 위한 Input을 입력받는 함수
    private void TouchGameScene() {
        Vector3 fingerPos = Input.mousePosition;

        // A press starts a touch, the release ends it, and frames between them update the tracked
        // end point.
        if(IsFirstTouch_ == false && Input.GetMouseButtonDown(0))
        {
            TouchScene(fingerPos, true);
        }
        else if(IsFirstTouch_ == true && Input.GetMouseButtonUp(0))
        {
            TouchScene(fingerPos, false);
        }
        else if(IsFirstTouch_ == true)
        {
            TouchScene(fingerPos, true);
        }
    }

    //카메라을 컨트롤하기 위해 Touch 위치값을 가져가는 함수
    private void TouchScene(Vector3 _touchPoint, bool _down) {
        if(IsFirstTouch_ == false && _down == true)
        {
            IsFirstTouch_ = true;
            IsFirstTochMove_ = false;
            StartPoint_ = _touchPoint;
            EndPoint_ = _touchPoint;

            // Tap-triggered advances are rate-limited to one per second. Taps at 3.2 s and 3.9 s
            // advance once. Because TouchedTime starts at 0, taps before fixedTime 1.0 are also
            // ignored.
            if (Time.fixedTime >= TouchedTime + 1.0f) {
                TouchedTime = Time.fixedTime;
                FadeOut();
            }
        }
        else if(IsFirstTouch_ == true && _down == true)
        {
            PrevPoint_ = EndPoint_;
            EndPoint_ = _touchPoint;
        }
        else if(IsFirstTouch_ == true && _down == false)
        {
            IsFirstTouch_ = false;
            IsFirstTochMove_ = false;

            PrevPoint_ = EndPoint_;
            EndPoint_ = _touchPoint;
        }
    }

    //입력값을 해석하고 Camera를 변한시키는 함수
    private void ControllActor() {
        // The swipe delta is measured from the press point, not from the previous frame.
        float axisX = EndPoint_.x - StartPoint_.x;
        float axisY = EndPoint_.y - StartPoint_.y;

        if(Mathf.Abs(axisX) > Mathf.Abs(axisY))
        {
            if(Mathf.Abs(axisX) >= 3.0f && IsFirstTochMove_ == false)
            {
                if(axisX > 0)
                {
                    IsFirstTochMove_ = true;
                }
                else
                {
                    IsFirstTochMove_ = true;
                }
            }
        }
    }

    private void LongTouch() {
        GameConfig.print("long touch");
    }

    private bool Next(){
        // Fails without changing index when already on the last image. With Length 3 and index 2,
        // 3 > 2 returns false.
        if(index+1 > _loginTextur.Length-1){
            return false;
        }
        index++;
        return true;
    }

    private void FadeIn() {
        LoginPage[0].animation["FadeInAnimation"].normalizedTime = 0;
        LoginPage[0].animation["FadeInAnimation"].speed = 1;
        LoginPage[0].Play();
        // Keeps the fully faded-in image on screen for two seconds before the automatic fade-out.
        Invoke("FadeOut", LoginPage[0].clip.length+2.0f);
    }

    private void FadeOut() {
        // Clears every pending Invoke on this behaviour, including the timed FadeOut from FadeIn,
        // so a tap and the timer don't both advance.
        CancelInvoke();
        if(Next() == true){
            // normalizedTime 1 is the clip's end, where playing in reverse starts.
            LoginPage[0].animation["FadeInAnimation"].normalizedTime = 1;
            LoginPage[0].animation["FadeInAnimation"].speed = -1;
            LoginPage[0].Play();
            // Swaps the image only once the reverse fade has run its full clip length.
            Invoke("ChangeTexture", LoginPage[0].clip.length);
        }else{
            LoginPage[0].Stop();
            // The else branch shows the last image at half brightness and transparency while the
            // scene change is pending.
            _texture.texture = _loginTextur[_loginTextur.Length-1];
            _texture.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
            _icon.texture = null;
            IsChangeLevel = true;
            // Channel 7 logs in through Zenvalia360 first, and its result arrives in Logined; other
            // channels poll ChangeScene straight away.
            if(GameConfig.ApkIndex == (int)GameConfig.APK_TYPE.CHINA_360){
                Zenvalia360.login("1TouchController", "Logined", PaymentScript.identity().testLogin);
            }else{
                InvokeRepeating("ChangeScene", 0, 0.03f);
            }
        }
    }

    private void ChangeTexture(){
        _texture.texture = _loginTextur[index];
        _icon.texture = null;
        FadeIn();
    }

    public void Logined(string _data){
        if(_data == "SUCCESS"){
            // Any result other than "SUCCESS" starts the login again.
            InvokeRepeating("ChangeScene", 0, 0.03f);
        }else{
            Zenvalia360.login("1TouchController", "Logined", PaymentScript.identity().testLogin);
        }
    }

    public void ChangeScene(){
        // Returning here without loading leaves the repeating invoke running, so the check is
        // retried every 0.03 s until the channel key and player data are ready.
        if (PluginManager.identity().initedChannelKey){
            if(PlayerPref.identity() == null){
                Debug.Log("Lock Account!");
                return;
            }else{
                int RoomTutorial = UnityEngine.PlayerPrefs.GetInt(GameConfig.PLAYERPREFS_TUTORIAL_KEY,0);
                // A stored tutorial value of 0 or less, together with PlayTutorial, loads
                // SCREEN_GAME_ROOM. Everything else loads SCREEN_MAIN. Both branches log the
                // START_ROOM event.
                if(RoomTutorial <= 0 && GameConfig.PlayTutorial){

                    if(GameConfig.EnableFlurry){
                        Dictionary<string, string> parameters = new Dictionary<string, string>();
                        parameters.Add(GameConfig.SCREEN_GAME_ROOM, "Play," + "ID_"+PlayerPref.identity().prefData.playerunique);
                        FlurryPlugin.logEvent(FlurryEventEnum.START_ROOM.ToString(), parameters);
                    }

                    GC.Collect();
                    Application.LoadLevel(GameConfig.SCREEN_GAME_ROOM);
                }else{
                    if(GameConfig.EnableFlurry){
                        Dictionary<string, string> parameters = new Dictionary<string, string>();
                        parameters.Add(GameConfig.SCREEN_MAIN, "Tutorial," + "ID_"+PlayerPref.identity().prefData.playerunique);
                        FlurryPlugin.logEvent(FlurryEventEnum.START_ROOM.ToString(), parameters);
                    }

                    GC.Collect();
                    Application.LoadLevel(GameConfig.SCREEN_MAIN);
                }
            }

        }else{
            Debug.Log("init...");
        }
    }
}

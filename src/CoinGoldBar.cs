/*
 * Copies the player's coins, gold and best score from PlayerPref onto number displays every
 * physics step, and can show or hide the best-score bar.
 */
using UnityEngine;

//游戏界面中  金币 钻石 和 最大值棒
public class CoinGoldBar : MonoBehaviour {
    public GuiButton addCoin;
    public GuiButton addGold;

    public Transform bestScorebar;

    public NumObjectScript coin;
    public NumObjectScript gold;
    public NumObjectScript score;

    public bool showBestScore = true;
    private PlayerPref playerPref;

	// Use this for initialization
	void Start () {
        playerPref = PlayerPref.identity();
	}

    void FixedUpdate () {
        // The reference is fetched again whenever it is missing, so this works even if it runs
        // before Start.
        if( !playerPref ){
            playerPref = PlayerPref.identity();
        }
        coin.setValue( playerPref.prefData.coins );
        gold.setValue( playerPref.prefData.gold );
        if( score && showBestScore ){
            int _best = playerPref.prefData.best;
            // Caps the display at six digits, e.g. a best of 1234567 shows 999999.
            score.setValue( _best > 999999 ? 999999 : _best );
        }
	}

    [ContextMenu("Show")]
    public void Show(){
        ShowBestScore( true );
    }

    [ContextMenu("Hide")]
    public void Hide(){
        ShowBestScore( false );
    }

    public void ShowBestScore( bool _show ){
        // Clearing this stops FixedUpdate from writing to the hidden score display.
        showBestScore = _show;
        bestScorebar.gameObject.SetActiveRecursively( _show );
        if( score ){
            score.gameObject.SetActiveRecursively( _show );
        }
    }
}

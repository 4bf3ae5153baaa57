using UnityEngine;

/// <summary>
/// The player's character in the room: launched by the slingshot to one of three doors, then runs
/// forward at GameData.GameSpeed and picks up coins and music notes.
/// </summary>
public class ActorScript : MonoBehaviour {
    private static ActorScript _identity = null;

    public Animation actorAnimation;
    public Effect2DController effect2D;

    /// <summary>
    /// Door points 0, 1 and 2, one per slingshot path.
    /// </summary>
    public Transform[] doors;
    public float flyTime = 0.5f;

    /// <summary>
    /// The room's coin-trail markers, started ahead of the actor in startMap when the run starts.
    /// </summary>
    public ActorPointScript[] actorPoints = new ActorPointScript[0];
    public GameObject startMap;

    public bool move = false;

    private Transform _flyTarget;
    private Vector3 _flyFrom;
    private float _flyTimer;

    public static ActorScript identity() {
        return _identity;
    }

    void Awake() {
        _identity = this;
    }

    void Update() {
        if (GameData.Pause) {
            return;
        }

        if (_flyTarget) {
            _flyTimer += Time.deltaTime;
            transform.position = Vector3.Lerp(_flyFrom, _flyTarget.position, _flyTimer / flyTime);
            if (_flyTimer >= flyTime) {
                _flyTarget = null;
                move = true;
                PlayAnimation("Run");
                foreach (ActorPointScript _point in actorPoints) {
                    _point.init(startMap, transform);
                }
            }
        } else if (move) {
            transform.position += transform.forward * GameData.GameSpeed * Time.deltaTime;
        }
    }

    public void PlayAnimation(string _name) {
        if (actorAnimation[_name]) {
            actorAnimation.Play(_name);
        }
    }

    public void FlyToDoor(int _path) {
        _flyTarget = doors[_path];
        _flyFrom = transform.position;
        _flyTimer = 0;
    }

    public bool CanPause() {
        return move;
    }

    public void CallTriggerEnter(GameObject _hit) {
        if (_hit.tag == "Coin") {
            GameData.AddCoin(1);
            Destroy(_hit);
        } else if (_hit.tag == "MusicNote") {
            effect2D.PlaySoundNoteEffect();
            Destroy(_hit);
        }
    }
}

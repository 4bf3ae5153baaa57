/*
 * Moves an object along one of three parallel paths of a map piece by driving a
 * CharacterController from waypoint to waypoint. In the CoinCreater role it drops coins as it goes
 * and switches to a random path after COUNT_OF_COIN coins; in the Actor role it keeps the index
 * and path passed to init and starts a RoundObjectScript. init places it ahead of an actor and
 * calls Play, which loads the starting map's paths through SetPathData. Entering a trigger named
 * "Start" swaps in that map's paths. Hits on tagged obstacles climb the hierarchy to a
 * ShotJumpScripts and then either strip its colliders or destroy it.
 */
using UnityEngine;

public class ActorPointScript : MonoBehaviour
{
    /// <summary>
    /// CoinCreater and Actor pick the branches taken in init, Play and SetPathData.
    /// </summary>
    public enum PointType { CoinCreater, Actor };
    public PointType _type;

    public float COINT_HEIGHT = 5.0f;
    public int COUNT_OF_COIN = 10;

    public float DISTANCE_OF_COIN = 2.0f;

    public bool createCoin = true;
    public bool autoChangePath = true;

    public bool removeCollObj = false;

    public bool start = false;
    public bool end = false;
    public bool move = false;

    public bool gravity = true;

    public int index = 0;

    /// <summary>
    /// Chooses which of path[0..2] Move follows.
    /// </summary>
    public int pathIndex = 1;
    int prevPathIndex = 1;

    public int[] endOfPath = new int[] { 0, 1, 2 };
    public PathScript[] path;
    public float movespeed = 3f;
    public ActorScript actor;
    public CharacterController character;
    /// <summary>
    /// Unit direction of the last Move step.
    /// </summary>
    public Vector3 moveDirectNorm = Vector3.zero;
    public ParticleSystemScript particleController;

    private Transform targetTanslation;
    public bool isTurn = false;
    private Transform selfTanslation;

    public GameObject startMap;

    public float FORWARD_OF_ACTOR = 10;
    public int MAX_OF_COIN = 1000;

    public GameObject currentMapBox;
    public Transform objectLayer;

    public float timer;
    /// <summary>
    /// Coins since the last path switch. Horizontal resets it once it reaches COUNT_OF_COIN.
    /// </summary>
    public int countOfCoin;
    public int totalCoin;
    public Vector3 _prevCoinPoint = Vector3.zero;
    public float lastCreate;
    public GameObject _coinObj;

    public GameObject _lastCoin;

    public RoundObjectScript _round;

    public GameObject _bombEffectFX;

    /// <summary>
    /// Number of destroying hits this object survives. When the count reaches exactly 0, it
    /// destroys itself.
    /// </summary>
    public int COUNT_OF_HIT = 1;

    void Start()
    {
        selfTanslation = transform;
    }

    void FixedUpdate()
    {
        // Runs only while both move and start are set, the game is not paused, and any linked
        // actor is moving.
        if (!move || !start)
            return;
        if (GameData.Pause)
        {
            return;
        }
        if (actor && !actor.move)
            return;


        Move();

        if (createCoin)
        {
            CreateCoin();
            // Time.deltaTime inside FixedUpdate is the fixed step. This timer only advances while
            // coins are being created.
            timer += Time.deltaTime;
        }
        if (autoChangePath)
        {
            Horizontal();
        }
    }


    public void CreateCoin()
    {
        // A coin needs more than 0.1 s of timer since the last coin and more than DISTANCE_OF_COIN
        // of travel from the previous coin point. lastCreate updates even when no coin prefab is
        // set.
        if (timer > (lastCreate + 0.1f) && Vector3.Distance(selfTanslation.position, _prevCoinPoint) > DISTANCE_OF_COIN)
        {
            lastCreate = timer;
            if (_coinObj)
            {
                totalCoin++;
                countOfCoin++;

                Vector3 _createPoint = selfTanslation.position;

                _createPoint.y += COINT_HEIGHT;
                GameObject _newCoin = Instantiate(_coinObj, Vector3.zero, Quaternion.identity) as GameObject;

                // Each coin sits inside a new empty parent under objectLayer, raised COINT_HEIGHT
                // above this object.
                GameObject _co = new GameObject(_coinObj.name);
                _co.transform.parent = objectLayer;
                _co.transform.position = _createPoint;
                _co.name = _coinObj.name;

                _newCoin.transform.parent = _co.transform;
                _newCoin.transform.localPosition = Vector3.zero;
                _newCoin.name = _coinObj.name;

                // Staggers coin delays in a ten-coin cycle: coin 3 gets 0.3, and coin 10 wraps
                // back to about 0.
                _newCoin.GetComponent<CoinScript>().delay = (countOfCoin * 0.1f) % 1f;

                _prevCoinPoint = selfTanslation.position;
                _lastCoin = _co;
            }
        }
    }


    /// <summary>
    /// Only the Actor type takes _index and _pathIndex. _actor is needed to place this object
    /// FORWARD_OF_ACTOR units along its forward direction. Play then starts movement.
    /// </summary>
    public void init(GameObject _map, Transform _actor, int _index = 0, int _pathIndex = 0)
    {
        if (_type == PointType.Actor)
        {
            pathIndex = _pathIndex;
            index = _index;
        }

        if (!selfTanslation)
        {
            selfTanslation = transform;
            if (!selfTanslation)
            {
                Debug.Log("NULL Tanslation!!!");
            }
        }
        if (!_actor)
        {
            Debug.Log("NULL ACTOR!!!");
        }

        selfTanslation.position = _actor.position + _actor.forward * FORWARD_OF_ACTOR;


        startMap = _map;

        Play();
    }

    [ContextMenu("Stop")]
    public void Stop()
    {
        // Disabling the controller and clearing both flags stops FixedUpdate from moving it.
        character.enabled = false;
        move = false;
        start = false;
        if (particleController)
        {
            particleController.Stop();
        }
    }

    [ContextMenu("Play")]
    public void Play()
    {
        // Does nothing until startMap is set.
        if (startMap)
        {
            character.enabled = true;

            Map _map = startMap.GetComponent<Map>();
            PathData _pathData = _map.GetPathData();
            SetPathData(_pathData.map, true, _pathData.p0, _pathData.p1, _pathData.p2, _pathData.endState);

            start = true;
            move = true;
            // A CoinCreater starts each run with all coin counters and timers at zero.
            if (_type == PointType.CoinCreater)
            {
                totalCoin = 0;
                countOfCoin = 0;
                timer = 0;
                lastCreate = 0;
                if (particleController)
                {
                    particleController.Play();
                }
            }
            else if (_type == PointType.Actor && _round)
            {
                _round.Play();
            }
        }
    }

    /// <summary>
    /// Stores the map piece and its three paths. On the first call a CoinCreater snaps to the
    /// nearest waypoint and an Actor keeps its index; later calls, from the "Start" trigger,
    /// restart at waypoint 0. A null _endState is replaced by {0, 1, 2}.
    /// </summary>
    public void SetPathData(GameObject _mapBox, bool _isFirst, PathScript _p0, PathScript _p1, PathScript _p2, int[] _endState = null)
    {
        currentMapBox = _mapBox;

        if (currentMapBox)
        {
            Map _map = currentMapBox.GetComponent<Map>();
            objectLayer = _map.objectLayer;
            // isTurn copies the map's LockJump flag.
            isTurn = _map.LockJump;
        }

        path = new PathScript[3];
        path[0] = _p0;
        path[1] = _p1;
        path[2] = _p2;

        if (_isFirst && _type == PointType.CoinCreater)
            index = DistPoint();
        else if (_isFirst && _type == PointType.Actor)
            index = index;
        else
            index = 0;

        if (_endState != null)
            endOfPath = _endState;
        else
            endOfPath = new int[] { 0, 1, 2 };
    }

    /// <summary>
    /// Linear search for the waypoint on the current path closest to this object. Because the test
    /// is &lt;=, ties go to the later waypoint. If every waypoint is farther than 1000 units, it
    /// returns 0.
    /// </summary>
    public int DistPoint()
    {
        int _index = 0;
        float _dist = 1000;
        for (int i = 0; i < path[pathIndex].Count(); i++)
        {
            Vector3 _vector = path[pathIndex].getWay(i);
            float _nextDist = Vector3.Distance(selfTanslation.position, _vector);
            if (_nextDist <= _dist)
            {
                _dist = _nextDist;
                _index = i;
            }

            if (i > 1000)
                Stop();
        }
        return _index;
    }

    public void Horizontal()
    {
        // With COUNT_OF_COIN 10, every tenth coin triggers a switch. The random pick can land on
        // the current path, and the waypoint index is kept.
        if (countOfCoin >= COUNT_OF_COIN)
        {
            countOfCoin = 0;
            pathIndex = Random.Range(0, 3);
        }
    }

    private void Move()
    {
        // Skips movement when there is no controller or the current path slot is empty.
        if (!character || !path[pathIndex])
        {
            return;
        }

        Vector3 _nextPos = path[pathIndex].getWay(index);

        float _distance = Vector3.Distance(new Vector3(_nextPos.x, 0, _nextPos.z), new Vector3(transform.position.x, 0, transform.position.z));
        // Distance ignores y. Within 1 unit the target moves to the next waypoint, or stays on the
        // last one, and gravity is refreshed from that waypoint.
        if (_distance <= 1)
        {
            if (index + 1 < path[pathIndex].Count())
                index++;

            _nextPos = path[pathIndex].getWay(index);
            gravity = path[pathIndex].isInGround(index);
        }

        Vector3 _directMove = _nextPos - transform.position;
        moveDirectNorm = _directMove.normalized;

        targetTanslation = path[pathIndex].getTransation(index);

        // Step length is GameSpeed × delta × movespeed along the unit direction. The object then
        // faces the waypoint's transform.
        character.Move(moveDirectNorm * GameData.GameSpeed * Time.deltaTime * movespeed);


        selfTanslation.LookAt(targetTanslation.position);
    }

    private bool AddPathIndex(int vale)
    {
        RaycastHit _hit;
        // Refused when a "CollidBody" object lies within 3.5 units toward the side given by the
        // sign of vale.
        if (Physics.Raycast(transform.position, transform.right * vale, out _hit, 3.5f) && _hit.transform.tag == "CollidBody")
        {
            return false;
        }

        prevPathIndex = pathIndex;
        pathIndex = pathIndex + vale;
        return true;
    }

    private void OnTriggerEnter(Collider hit)
    {
        string _name = hit.transform.name;
        if (_name == "Start")
        {
            // The "Start" trigger's grandparent is taken as the map piece holding the new paths.
            currentMapBox = hit.transform.parent.parent.gameObject;
            Map _map = currentMapBox.GetComponent<Map>();
            PathData _pathData = _map.GetPathData();
            SetPathData(_pathData.map, false, _pathData.p0, _pathData.p1, _pathData.p2, _pathData.endState);

        }
        else if (_name == "End")
        {
        }
        string _tag = hit.transform.tag;

        if (_tag == "Coin")
        {
        }
        else if (_tag == "Item_Box")
        {
        }
        else if (_tag == "CollidHead")
        {
            // A "CollidHead" trigger either destroys the obstacle or only strips its colliders,
            // depending on removeCollObj.
            if (removeCollObj)
            {
                RemoveAllCollisonEffect(hit.gameObject, true);
            }
            else
            {
                RemoveAllCollisonEffect(hit.gameObject, false);
            }
        }
    }

    private void OnControllerColliderHit(ControllerColliderHit hit)
    {
        // Any of the three obstacle tags leads to the same removal as the trigger case.
        if (hit.gameObject.tag == "CollidBody"
            || hit.gameObject.tag == "CollidHead"
            || hit.gameObject.tag == "CollidObject")
        {
            if (removeCollObj)
            {
                RemoveAllCollisonEffect(hit.gameObject, true);
            }
            else
            {
                RemoveAllCollisonEffect(hit.gameObject);
            }
        }
        else if (hit.gameObject.tag == "Plane")
        {
        }
    }

    private Vector3 GetVectorWithOutY(Vector3 vector)
    {
        return new Vector3(vector.x, 0, vector.z);
    }

    private Vector3 GetRotateWithX(Vector3 vector)
    {
        return new Vector3(vector.x, 0, 0);
    }

    public bool IsStarted()
    {
        if (move && start)
            return true;
        return false;
    }

    private void DeleteCollObject(GameObject _hit)
    {
        RemoveAllCollisonEffect(_hit, true);
    }

    [ContextMenu("Test_RemoveAllCollisonEffect")]
    public void Test_RemoveAllCollisonEffect()
    {
        RemoveAllCollisonEffect(transform.gameObject);
    }

    /// <summary>
    /// Checks the hit object itself first, then climbs its parents until a ShotJumpScripts handles
    /// it.
    /// </summary>
    public void RemoveAllCollisonEffect(GameObject _hit, bool _delete = false)
    {
        _upwardDepth = 0;
        if (!CallShotJumpScriptRemove(_hit.transform, _delete))
        {
            hasUpward(_hit.transform, _delete);
        }
    }

    int _upwardDepth = 0;
    /// <summary>
    /// Stops at the root, since only transforms with a parent are checked, and also after 100
    /// levels. The shared counter is reset by each RemoveAllCollisonEffect.
    /// </summary>
    private void hasUpward(Transform _transform, bool _delete = false)
    {
        _upwardDepth++;
        if (_upwardDepth > 100)
        {
            return;
        }

        if (_transform.parent)
        {
            if (CallShotJumpScriptRemove(_transform, _delete))
            {
                return;
            }
            else
            {
                hasUpward(_transform.parent, _delete);
            }
        }
    }

    /// <summary>
    /// When deleting, it plays the bomb effect at this object's position, destroys the parent of
    /// the script's object, and counts down COUNT_OF_HIT. With the default 1, the first destruction
    /// also destroys this object. Otherwise it only strips the box colliders. It returns whether a
    /// script was found.
    /// </summary>
    private bool CallShotJumpScriptRemove(Transform _transform, bool _delete = false)
    {
        ShotJumpScripts _shotJumpScript = _transform.GetComponent<ShotJumpScripts>();
        if (_shotJumpScript)
        {
            if (_delete)
            {
                BuildBombEffectFX(transform.position);

                UnityEngine.GameObject.Destroy(_transform.parent.gameObject);

                if ((COUNT_OF_HIT -= 1) == 0)
                {
                    start = false;
                    GameObject.Destroy(transform.gameObject);
                }
            }
            else
            {
                _shotJumpScript.RemoveAllBoxCollider();
            }
            return true;
        }
        return false;
    }

    private void BuildBombEffectFX(Vector3 _position)
    {
        // Does nothing when no effect prefab is assigned.
        if (_bombEffectFX)
        {
            GameObject _newObject = Instantiate(_bombEffectFX, Vector3.zero, Quaternion.identity) as GameObject;
            _newObject.transform.position = _position;
            _newObject.name = "TestBomb";
        }
    }
}

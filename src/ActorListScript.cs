/*
 * Runs a horizontal carousel of actor models. Each name in Actors gets a slot spaced DISTANCE
 * apart along x, and a slot's model is built by BuildActor the first time that slot is needed. The
 * whole row slides by moving this transform to -DISTANCE * index. Start sizes three parallel lists
 * to Actors.Count, so they must be filled before any build or scroll. ScrollPrev and ScrollNext
 * set prevIndex and index, and ScrollList records the markers that Update lerps between;
 * SelectToActor jumps without motion. Update also makes the selected actor show off after idle
 * time. Stop freezes Update, and PlaySound reports whether an actor is the selected, unfrozen one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ActorListScript : MonoBehaviour
{
    /// <summary>
    /// ScrollList casts these to int, so LEFT and RIGHT pass 1 and 2 to ChangeAngle. NULL (0) is
    /// the value outside a scroll.
    /// </summary>
    public enum ScrollState { NULL = 0, LEFT, RIGHT, }

    private const int DEFINE_COUNT_OF_ACTOR = 1;
    /// <summary>
    /// Seconds without a scroll before Update makes the selected actor show off. After each
    /// show-off check, the next one waits three times as long.
    /// </summary>
    private const float DEFAULT_ACTION_TIME = 5f;

    public ActorInforBox inforBox;
    public DocBarScript docBar;

    /// <summary>
    /// Read only by BuildActorList, which copies these objects' names into Actors.
    /// </summary>
    public List<GameObject> ActorObjs;
    /// <summary>
    /// Actor names in slot order. Each name also builds the Resources path
    /// "Actor/&lt;name&gt;_Showoff" that BuildActor loads.
    /// </summary>
    public List<string> Actors;

    /// <summary>
    /// Parallel to Actors. An entry is true once BuildActor has created that slot, so each actor is
    /// instantiated at most once.
    /// </summary>
    public List<bool> InitedActors;

    /// <summary>
    /// Parallel to Actors. Entries stay null until their slot is built, and the loops over
    /// ActorHandItemList skip the nulls.
    /// </summary>
    public List<GameObject> ActorList;
    public List<ActorAnimationScript> ActorHandItemList;

    /// <summary>
    /// The slot a scroll starts from. ScrollList turns it into startMarker.
    /// </summary>
    public int prevIndex;
    /// <summary>
    /// The selected slot. Update, ActorName, PlayEffect and PlaySound all index through it.
    /// </summary>
    public int index;
    public Vector3 startMarker;
    public Vector3 endMarker;
    /// <summary>
    /// While true, Update moves this transform from startMarker toward endMarker.
    /// </summary>
    public bool scrolled;
    /// <summary>
    /// Time.time when the current scroll began, used with the speed to get distance covered.
    /// </summary>
    float startTime;
    float journeyLength;

    public GuiButton btnPrev;
    public GuiButton btnNext;

    /// <summary>
    /// Time.fixedTime base for the show-off timer. Start and ScrollList reset it to now, and a
    /// show-off check pushes it into the future.
    /// </summary>
    float idleTime = 0;


    /// <summary>
    /// While true, Update does nothing and PlaySound returns false.
    /// </summary>
    public bool stop;

    public GameObject shader;

    /// <summary>
    /// Fallback slot name used by GetActorsIndex when the saved name is not in Actors.
    /// </summary>
    public string DefineFirstActor = "Actor_001_RedFrog";

    public ScrollState _scrollState = ScrollState.NULL;

    /// <summary>
    /// Slot spacing. Slot n sits at local x DISTANCE*n, and the list is moved to x -DISTANCE*index,
    /// so the selected slot lands at x 0 when this object has no parent offset, rotation or scale.
    /// </summary>
    float DISTANCE = 2.5f;
    void Start()
    {
        SoundControllerScript.identity().init();

        // GetActorsIndex returns a valid slot even for an unknown saved name, falling back to
        // DefineFirstActor and then to 0.
        prevIndex = index = GetActorsIndex(PlayerPref.identity().actorName);

        docBar.Init(Actors.Count, index);

        // The three lists must hold Actors.Count entries before BuildActor(index) runs, because it
        // reads and writes them at that index.
        InitedActors = new List<bool>();
        for (int i = 0; i < Actors.Count; i++)
        {
            InitedActors.Add(false);
        }

        ActorList = new List<GameObject>();
        for (int i = 0; i < Actors.Count; i++)
        {
            ActorList.Add(null);
        }

        ActorHandItemList = new List<ActorAnimationScript>();
        for (int i = 0; i < Actors.Count; i++)
        {
            ActorHandItemList.Add(null);
        }

        // Only the selected actor is built now. Other slots are built as they are scrolled or
        // selected to.
        BuildActor(index);        

        inforBox.SetInfor(ActorName(), true, 0f);
        // A button shows only where a neighbour exists. With 3 actors and index 2, only btnPrev is
        // active.
        btnPrev.gameObject.SetActiveRecursively(index > 0);
        btnNext.gameObject.SetActiveRecursively(index < Actors.Count - 1);

        idleTime = Time.fixedTime;

        SoundControllerScript.identity().PlayBGMusic(2);

        // Started by name with a zero delay. The coroutine yields once before snapping the list to
        // the saved actor.
        StartCoroutine("AutoScrollToActor", 0f);
    }

    IEnumerator AutoScrollToActor(float _delay)
    {
        // The saved name is read again after the wait, not taken from Start.
        yield return new WaitForSeconds(_delay);
        PlayerPref _playerPref = PlayerPref.identity();
        // If the saved name is not in Actors, _flag stays at index, the fallback slot that Start
        // chose with GetActorsIndex and built.
        if (_playerPref.actorName != string.Empty)
        {
            int _flag = index;
            for (int i = 0; i < Actors.Count; i++)
            {
                // This takes the first match, as GetActorsIndex does, so _flag is the slot Start
                // already built and ActorHandItemList[_flag] is set.
                if (Actors[i] == _playerPref.actorName)
                {
                    _flag = i;
                    break;
                }
            }
            // Snaps with no lerp. Slot 3, for example, puts the list at x -7.5.
            transform.position = new Vector3(-DISTANCE * _flag, 0, 0);
            ActorHandItemList[_flag].StopAnimation();
            ActorHandItemList[_flag].ChangeAngle(new Vector3(0, 180, 0), 0);
            ActorHandItemList[_flag].PlayAnimation("Idle");
        }
    }
    // Update is called once per frame
    void Update()
    {
        // While stopped, a scroll in progress halts where it is, and no idle actions run.
        if (stop)
        {
            return;
        }

        if (scrolled)
        {
            // The list moves at 5 units per second, so a one-slot scroll of 2.5 units takes 0.5 s.
            // Lerp clamps the fraction at 1, so the position reaches endMarker exactly and the
            // equality test below can end the scroll.
            float distCovered = (Time.time - startTime) * 5f;
            float fractionOfJourney = distCovered / journeyLength;
            transform.position = Vector3.Lerp(startMarker, endMarker, fractionOfJourney);
            if (transform.position.x == endMarker.x)
            {
                scrolled = false;
                _scrollState = ScrollState.NULL;
                // On arrival every built actor, not just the selected one, turns to face front and
                // goes back to Idle.
                foreach (ActorAnimationScript _animationScript in ActorHandItemList)
                {
                    if (_animationScript != null)
                    {
                        _animationScript.StopAnimation();
                        _animationScript.ChangeAngle(new Vector3(0, 180f, 0), 0);
                        _animationScript.PlayAnimation("Idle");
                    }
                }
            }
        }

        // Once DEFAULT_ACTION_TIME passes, the selected actor is turned front and acts, unless it
        // is already showing off or XChanging.
        if (Time.fixedTime > idleTime + DEFAULT_ACTION_TIME)
        {
            if (ActorHandItemList[index] != null && !ActorHandItemList[index].IsShowoffing() && !ActorHandItemList[index].IsXChanging())
            {
                ActorHandItemList[index].ChangeAngle(new Vector3(0, 180f, 0), 0);
                // Random.Range(0, 5) gives 0–4, so XChange has a 1-in-5 chance and only after the
                // actor has showOffed once. Otherwise it runs ShowOff(-1).
                int _showOff = Random.Range(0, 5);
                if (_showOff == 0 && ActorHandItemList[index].showOffed)
                {
                    ActorHandItemList[index].XChange();
                }
                else
                {
                    ActorHandItemList[index].ShowOff(-1);
                }
            }
            // The base moves to now plus 10 s, so the next check comes 15 s after this one,
            // whether or not the actor acted.
            idleTime = Time.fixedTime + DEFAULT_ACTION_TIME * 2;
        }
        else if (ActorHandItemList[index] != null && !ActorHandItemList[index].IsPlaying() && !ActorHandItemList[index].IsXChanging() && !ActorHandItemList[index].IsPlaying("Idle"))
        {
            // Between show-offs, a selected actor that has gone quiet and is not XChanging is put
            // back into Idle facing front.
            ActorHandItemList[index].ChangeAngle(new Vector3(0, 180f, 0), 0);
            ActorHandItemList[index].PlayAnimation("Idle");
        }
    }

    /// <summary>
    /// On first use for a slot, this creates an empty parent at local x DISTANCE*_actorID and puts
    /// the loaded "_Showoff" prefab inside it. It then registers the prefab's ActorAnimationScript
    /// in both parallel lists and hands its audio to the sound controller. Repeat calls return at
    /// once, and every path returns true. The id must be within Actors.
    /// </summary>
    public bool BuildActor(int _actorID = 0)
    {
        if (InitedActors[_actorID])
        {
            return true;
        }

        int _index = _actorID;
        string _name = Actors[_index];
        InitedActors[_index] = true;
        //Create new object
        GameObject _actorObj = new GameObject(_name);
        _actorObj.transform.parent = transform;
        _actorObj.transform.name = _name;
        _actorObj.transform.localPosition = new Vector3(DISTANCE * _index, 0, 0);
        // Slot 0 faces 180° and every other slot faces 270°.
        _actorObj.transform.localEulerAngles = new Vector3(0, _index == 0 ? 180 : 270, 0);

        GameObject _showoffActorPrefab = Instantiate(Resources.Load("Actor/" + _name + "_Showoff", typeof(GameObject))) as GameObject;

        _showoffActorPrefab.transform.parent = _actorObj.transform;
        _showoffActorPrefab.transform.name = _name + "_Showoff";
        _showoffActorPrefab.transform.localPosition = Vector3.zero;
        _showoffActorPrefab.transform.localEulerAngles = Vector3.zero;

        ActorAnimationScript _actorScript = _showoffActorPrefab.GetComponent<ActorAnimationScript>();
        // The actor's own slot, which PlaySound compares with the selected index.
        _actorScript.actorListIndex = _index;
        _actorScript.actorName = _name;

        ActorList[_index] = _showoffActorPrefab;
        ActorHandItemList[_index] = _actorScript;


        // Starts Idle right away through the legacy animation component.
        ActorList[_index].animation.Play("Idle");


        SoundControllerScript.identity().AddSubAuido(_showoffActorPrefab.audio);


        // Optional extra object parented to the actor's hip. Its rotation is applied from
        // shaderRotation only when defineShaderR is set.
        if (shader && _actorScript)
        {
            GameObject _shader = Instantiate(shader, Vector3.zero, Quaternion.identity) as GameObject;
            _shader.transform.parent = _actorScript.actorHip;
            _shader.transform.localPosition = Vector3.zero;
            if (_actorScript.defineShaderR)
            {
                _shader.transform.localEulerAngles = _actorScript.shaderRotation;
            }
            _actorScript.shader = _shader.transform;
        }
        return true;
    }

    [ContextMenu("ExChangeActor")]
    public void ExChangeActor()
    {
        // Acts on the selected slot, which Start and the scroll methods build before it becomes
        // selected.
        ActorHandItemList[index].XChange();
    }

    [ContextMenu("Prev")]
    public void ScrollPrev()
    {
        // Does nothing at slot 0.
        if (index - 1 >= 0)
        {
            prevIndex = index;
            index--;

            docBar.SetFlag(index);
            // The target is built before ScrollList, so the new actor joins the Run animation with
            // the others.
            if (!InitedActors[index])
            {
                BuildActor(index);
            }
            inforBox.SetInfor(ActorName(), true, 0.5f);

            // Moving to a lower slot raises the list's x, which moves it right.
            _scrollState = ScrollState.RIGHT;
            ScrollList();
        }
    }

    [ContextMenu("Next")]
    public void ScrollNext()
    {
        // Does nothing at the last slot.
        if (index + 1 < Actors.Count)
        {
            prevIndex = index;
            index++;

            docBar.SetFlag(index);
            if (!InitedActors[index])
            {
                BuildActor(index);
            }
            inforBox.SetInfor(ActorName(), true, 0.5f);

            // Moving to a higher slot lowers the list's x, which moves it left.
            _scrollState = ScrollState.LEFT;
            ScrollList();
        }
    }

    /// <summary>
    /// Jumps straight to slot _flag with no lerp, after building it if needed, and leaves that
    /// actor idle facing front. _flag is not range-checked, and idleTime is not reset.
    /// </summary>
    public void SelectToActor(int _flag)
    {
        prevIndex = index;
        index = _flag;

        docBar.SetFlag(index);
        if (!InitedActors[_flag])
        {
            BuildActor(_flag);
        }
        inforBox.SetInfor(ActorName(), true, 0.5f);

        _scrollState = ScrollState.NULL;
        transform.position = new Vector3(-DISTANCE * _flag, 0, 0);

        btnPrev.gameObject.SetActiveRecursively(index != 0);
        btnNext.gameObject.SetActiveRecursively(index < Actors.Count - 1);

        if (ActorHandItemList[_flag])
        {
            ActorHandItemList[_flag].StopAnimation();
            ActorHandItemList[_flag].ChangeAngle(new Vector3(0, 180, 0), 0);
            ActorHandItemList[_flag].PlayAnimation("Idle");
        }
    }

    /// <summary>
    /// Needs prevIndex and index already set. For prevIndex 2 and index 3, the list goes from x -5
    /// to x -7.5, with journeyLength 2.5.
    /// </summary>
    private void ScrollList()
    {
        scrolled = true;
        startMarker = new Vector3(-DISTANCE * prevIndex, 0, 0);
        endMarker = new Vector3(-DISTANCE * index, 0, 0);
        // Keep a note of the time the movement started.
        startTime = Time.time;
        // Calculate the journey length.
        journeyLength = Vector3.Distance(startMarker, endMarker);

        for (int i = 0; i < ActorHandItemList.Count; i++)
        {
            ActorAnimationScript _animationScript = ActorHandItemList[i];
            if (_animationScript != null)
            {
                // LEFT faces 0° and RIGHT faces 180°. The enum's int value is passed as the second
                // argument.
                _animationScript.ChangeAngle(new Vector3(0, _scrollState == ScrollState.LEFT ? 0 : 180, 0), (int)_scrollState);
                ActorHandItemList[i].HideItem();
                _animationScript.PlayAnimation("Run");
            }
        }

        btnPrev.gameObject.SetActiveRecursively(index != 0);
        btnNext.gameObject.SetActiveRecursively(index < Actors.Count - 1);

        // Resets the idle timer, so no show-off starts within 5 s of a scroll.
        idleTime = Time.fixedTime;
    }

    /// <summary>
    /// Starts a one-slot lerp from the current slot toward the next slot (negative _pointX) or the
    /// previous slot (positive), clamped at the ends. A zero value does nothing. It changes neither
    /// index, prevIndex, the buttons nor the animations.
    /// </summary>
    public void UpdatePosition(float _pointX)
    {
        if (_pointX < 0)
        {
            scrolled = true;
            startMarker = new Vector3(-DISTANCE * index, 0, 0);
            endMarker = new Vector3(-DISTANCE * Mathf.Min(Actors.Count - 1, index + 1), 0, 0);
            // Keep a note of the time the movement started.
            startTime = Time.time;
            // Calculate the journey length.
            journeyLength = Vector3.Distance(startMarker, endMarker);
        }
        else if (_pointX > 0)
        {
            scrolled = true;
            startMarker = new Vector3(-DISTANCE * index, 0, 0);
            endMarker = new Vector3(-DISTANCE * Mathf.Max(0, index - 1), 0, 0);
            // Keep a note of the time the movement started.
            startTime = Time.time;
            // Calculate the journey length.
            journeyLength = Vector3.Distance(startMarker, endMarker);
        }
    }

    public string ActorName()
    {
        return Actors[index];
    }

    public void Stop(bool _stop)
    {
        stop = _stop;
        if (stop)
        {
            for (int i = 0; i < ActorHandItemList.Count; i++)
            {
                ActorAnimationScript _animationScript = ActorHandItemList[i];
                if (_animationScript != null)
                {
                    _animationScript.StopAnimation();
                    ActorHandItemList[i].HideItem();
                    _animationScript.ChangeAngle(new Vector3(0, 180, 0), 0);
                    _animationScript.PlayAnimation("Idle");
                }
            }
        }
    }

    /// <summary>
    /// Hides by dropping the list to y -20 instead of deactivating it. Showing puts y back to 0 and
    /// refreshes the info box and buttons.
    /// </summary>
    public void Show(bool _show)
    {
        if (_show)
        {
            inforBox.SetInfor(ActorName(), true, 0);
            Vector3 _position = transform.localPosition;
            _position.y = 0f;
            transform.localPosition = _position;
            btnPrev.gameObject.SetActiveRecursively(index != 0);
            btnNext.gameObject.SetActiveRecursively(index < Actors.Count - 1);
        }
        else
        {

            Vector3 _position = transform.localPosition;
            _position.y = -20f;
            transform.localPosition = _position;
        }
    }

    [ContextMenu("BuildActorList")]
    public void BuildActorList()
    {
        // Replaces Actors entirely with the ActorObjs names in their order.
        Actors = new List<string>();
        foreach (GameObject _obj in ActorObjs)
        {
            Actors.Add(_obj.name);
        }
    }

    public void PlayEffect(string _effect)
    {
        ActorHandItemList[index].BuildEffect(_effect);
    }

    /// <summary>
    /// Actors call this with their own actorListIndex. Only the selected slot gets true, and only
    /// while not stopped.
    /// </summary>
    public bool PlaySound(int _actorListIndex)
    {
        if (index == _actorListIndex && !stop)
            return true;
        return false;

    }

    /// <summary>
    /// Finds the slot for _name, else the slot of DefineFirstActor, else 0. With Actors ["A",
    /// "Actor_001_RedFrog"], the name "X" gives 1. An empty list also gives 0.
    /// </summary>
    public int GetActorsIndex(string _name)
    {
        for (int i = 0; i < Actors.Count; i++)
        {
            if (Actors[i] == _name)
            {
                return i;
            }
        }
        for (int i = 0; i < Actors.Count; i++)
        {
            if (Actors[i] == DefineFirstActor)
            {
                return i;
            }
        }
        return 0;
    }
}

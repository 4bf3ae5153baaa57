/*
 * Drives a showcase actor's legacy Animation and AudioSource: show-off clips with their sound and
 * props, effect spawning, and a timed swap to a separate people model. ShowOff picks an index into
 * animatName and uses the same index into clips and actorItem, so those arrays run parallel.
 * XChange starts a chain run through Invoke. XChangeFinished swaps the actor for a prefab loaded
 * from Resources, XChangeBack plays that model's Stop clip five seconds later, and XChangeBacked
 * restores the actor. While the _people instance exists, ShowOff, PlayAnimation and XChange return
 * without acting, and IsXChanging reports true.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActorAnimationScript : MonoBehaviour
{
    public int actorListIndex = -1;
    public string actorName = string.Empty;
    /// <summary>
    /// Set in Start to this component's own GameObject; it is hidden during the swap and shown
    /// again afterwards.
    /// </summary>
    private GameObject _actor;
    /// <summary>
    /// The instantiated people model; it is non-null from XChangeFinished until XChangeBacked
    /// destroys it.
    /// </summary>
    private GameObject _people;
    public Transform actorHip;

    public GameObject[] items;
    //need coding for intro animation have their actor items.
    public List<ActorItem> actorItem;
    public GameObject[] effects;
    public AudioClip[] clips;
    public Transform shader;
    public string[] animatName;

    public bool showOffed = false;
    /// <summary>
    /// Next index used by ShowOff(-2); it wraps around the length of animatName.
    /// </summary>
    public int animFlag = 0;

    public bool defineShaderR = false;
    public Vector3 shaderRotation = Vector3.zero;

    public bool xChanged = false;

    void Start()
    {
        _actor = transform.gameObject;
        // Items start hidden and audio starts stopped.
        HideItem();

        if (animation["Idle"])
        {
            animation["Idle"].wrapMode = WrapMode.Loop;
        }
    }

    /// <summary>
    /// _index -1 plays entry 0 on its first use and a random entry afterwards. -2 plays animFlag
    /// and advances it, so with three names and animFlag 2 it plays 2 and resets animFlag to 0. Any
    /// other value is used directly.
    /// </summary>
    public void ShowOff(int _index)
    {
        if (_people)
        {
            return;
        }

        //if the parameter == -1 >> random show, == -2 >> by order, others are depended on the index of animatName[]
        if (_index == -1)
        {
            //full show-off random plz.
            if (showOffed)
            {
                _index = UnityEngine.Random.Range(0, animatName.Length);
            }
            else
            {
                showOffed = true;
                _index = 0;
            }
        }
        else if (_index == -2)
        {
            //set index by animFlag;
            _index = animFlag;
            animFlag = ((animFlag + 1) % animatName.Length);
        }


        // A pending StopSource would otherwise stop the new clip partway through.
        if (IsInvoking("StopSource"))
        {
            CancelInvoke("StopSource");
        }

        //hide items first :)
        foreach (GameObject o in items)
        {
            if (o)
            {
                o.SetActiveRecursively(false);
            }
        }

        // Audio, props and animation all use _index, so clips and actorItem need an entry for each
        // animatName slot.
        audio.clip = clips[_index];
        if (audio.clip != null)
        {
            audio.volume = SoundControllerScript.identity().GetSongValue();
            audio.Play();
        }
        //show up actor item.
        if (actorItem.Count>0&&actorItem[_index] != null)
        {
            foreach (GameObject o in actorItem[_index]._item)
            {
                if (o)
                {
                    o.SetActiveRecursively(true);
                }
            }
        }
        // CrossFade blends from whatever is currently playing instead of cutting to the new clip.
        animation.CrossFade(animatName[_index]);
    }

    /// <summary>
    /// Plays the current clip at the song volume and shows every item.
    /// </summary>
    public void ShowItem()
    {
        GameConfig.print("show time");
        if (IsInvoking("StopSource"))
        {
            CancelInvoke("StopSource");
        }

        audio.volume = SoundControllerScript.identity().GetSongValue();
        audio.Play();
        foreach (GameObject o in items)
        {
            if (o)
            {
                o.SetActiveRecursively(true);
            }
        }
    }

    public void HideItem()
    {
        if (IsInvoking("StopSource"))
        {
            CancelInvoke("StopSource");
        }
        audio.Stop();
        foreach (GameObject o in items)
        {
            if (o)
            {
                o.SetActiveRecursively(false);
            }
        }
    }

    public void StopSource()
    {
        audio.Stop();
    }

    /// <summary>
    /// Returns the first state, in the Animation's enumeration order, that is playing, logging each
    /// name it checks; returns empty when nothing plays.
    /// </summary>
    public string GetCurrentPlayingAnimationClip()
    {
        foreach (AnimationState state in animation)
        {
            Debug.Log(state.name);
            if (animation.IsPlaying(state.name))
            {
                return state.name;
            }
        }
        return string.Empty;
    }

    [ContextMenu("TestBuildEffect")]
    public void TestBuildEffect()
    {
        BuildEffect(0);
    }
    /// <summary>
    /// Spawns effects[_index] as a sibling of this actor, at the parent's origin with no local
    /// rotation.
    /// </summary>
    public void BuildEffect(int _index)
    {
        GameObject newEffect = Instantiate(effects[_index], Vector3.zero, Quaternion.identity) as GameObject;
        newEffect.transform.parent = this.transform.parent;
        newEffect.transform.localPosition = Vector3.zero;
        newEffect.transform.localEulerAngles = Vector3.zero;
    }


    /// <summary>
    /// Spawns the first effect whose name matches; nothing happens when none matches.
    /// </summary>
    public void BuildEffect(string _name)
    {
        int index = 0;

        foreach (GameObject o in effects)
        {
            if (o.name == _name)
            {
                BuildEffect(index);
                break;
            }
            index++;
        }
    }

    public void PlayAnimation(string _name)
    {
        if (_people)
        {
            return;
        }

        if (animation[_name])
        {
            animation.Play(_name);
        }
    }

    //add stop function
    public void StopAnimation()
    {
        animation.Stop();
    }

    public void StopAnimation(string _name)
    {
        animation.Stop(_name);
    }

    public bool IsPlaying()
    {
        return animation.isPlaying;
    }

    public bool IsPlaying(string _name)
    {
        return animation.IsPlaying(_name);
    }

    /// <summary>
    /// True when any show-off clip is playing.
    /// </summary>
    public bool IsShowoffing()
    {
        foreach (string s in animatName)
        {
            if (IsPlaying(s))
            {
                return true;
            }
        }
        return false;
    }

    public bool IsXChanging()
    {
        return (this._people != null);
    }

    #region XChange

    public void XChange()
    {
        if (_people)
        {
            return;
        }

        BuildEffect("Change_FX");

        // The swap follows immediately, in the same call as the effect.
        XChangeFinished();
    }

    private void XChangeFinished()
    {
        SoundControllerScript.identity().PlaySoundSpeaker(actorName);
        SoundControllerScript.identity().PlaySoundSkillEffect("Robot_Transform");
        // The actor is hidden rather than destroyed, so XChangeBacked can show it again.
        _actor.SetActiveRecursively(false);

        if (_people)
        {
            Destroy(_people);
            _people = null;
        }

        // The prefab path is built from actorName, so a prefab named actorName plus _People must
        // exist under Resources/Actor.
        _people = Instantiate(Resources.Load("Actor/"+actorName+"_People", typeof(GameObject))) as GameObject;
        _people.transform.parent = this.transform.parent;
        _people.transform.name = actorName + "_People";

        _people.transform.localPosition = new Vector3(0, -0.1f, 0);
        _people.transform.localEulerAngles = new Vector3(0, 90, 0);

        _people.animation["MRun"].wrapMode = WrapMode.Loop;
        _people.animation.Play("MRun");


        // The people model stays for five seconds before the change back begins.
        Invoke("XChangeBack", 5);
    }

    private void XChangeBack()
    {
        // Waits for the Stop clip to finish, or for one second when there is none, before
        // restoring the actor.
        if (_people.animation["Stop"])
        {
            _people.animation["Stop"].wrapMode = WrapMode.Once;
            _people.animation.Play("Stop");

            Invoke("XChangeBacked", _people.animation["Stop"].length);
        }
        else
        {
            Invoke("XChangeBacked", 1);
        }
    }

    private void XChangeBacked()
    {
        // Whether the change-back sound and effect play depends on the actor list's PlaySound
        // result for this actor's index.
        if (Main_TouchController.identity().actorList.PlaySound(actorListIndex))
        {
            SoundControllerScript.identity().PlaySoundSkillEffect("Changeback");
            BuildEffect("Change_Back_FX");
        }

        _actor.SetActiveRecursively(true);
        HideItem();
        if (_people)
        {
            Destroy(_people);
            _people = null;
        }
    }

    #endregion


    /// <summary>
    /// Rotates the parent to _v. A live people model faces 90 degrees yaw for _dir 0 and 0 degrees
    /// otherwise.
    /// </summary>
    public void ChangeAngle(Vector3 _v,int _dir = 0)
    {

        this.transform.parent.localEulerAngles = _v;

        if (_people)
        {
            if (_dir == 0)
            {
                _people.transform.localEulerAngles = new Vector3(0, 90, 0);
            }
            else
            {
                _people.transform.localEulerAngles = new Vector3(0, 0, 0);
            }
        }
    }

    public string GetName()
    {
        return this.transform.name;
    }

}

/// <summary>
/// Serializable so each actorItem entry shows in the inspector as an array of objects.
/// </summary>
[System.Serializable]
public class ActorItem
{
    // Draggable at the inspector
    public GameObject[] _item;

    public ActorItem(){}
}

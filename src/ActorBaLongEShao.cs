/*
 * Holds one inspector-assigned Transform, _actorMask, and has no behavior.
 */
using UnityEngine;


public class ActorBaLongEShao : MonoBehaviour
{
    public Transform _actorMask;
}

/*
 * Forwards trigger hits on objects tagged "Coin" or "MusicNote" to the shared ActorScript
 * instance, so that instance handles the pickup.
 */
using UnityEngine;

public class ActorQingTingQT : MonoBehaviour
{
    public Transform _actorMask;
    public BoxCollider _collider;

    void OnTriggerEnter(Collider hit)
    {
        string _tag = hit.transform.tag;
        if (_tag == "Coin" || _tag == "MusicNote")
        {
            ActorScript.identity().CallTriggerEnter(hit.gameObject);
        }
    }

    void OnCollisionEnter(Collision hit)
    {
    }

}

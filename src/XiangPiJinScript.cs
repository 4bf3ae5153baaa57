/*
 * Lets the player drag the target object on a click that raycasts onto it, pulling it the opposite
 * way within clamped bounds. On release, a path is chosen from how far the target sits sideways.
 * The target then eases back to its start, after which ActorScript.FlyToDoor(path) is called and
 * the bottom camera gives way to the side camera. Once that finishes, FirstTime is false and
 * Update does nothing from then on.
 */
using UnityEngine;
using System;

public class XiangPiJinScript : MonoBehaviour {
    public GameObject target;
    public Transform selfPosition;
    public Transform point;
    public bool IsFirstTouch_ = false;
    public bool Touched = false;
    public bool FirstTime = true;

    public Vector3 defPoint;
    public Vector3 screenPoint;
    public Vector3 offset;
    public Camera camera;

    public LayerMask boxLayer;

    private int path = 1;

    // Use this for initialization
    void Start () {
        defPoint = target.transform.localPosition;
        // Overwrites any inspector value so raycasts only hit the "Object" layer.
        boxLayer = 1 << LayerMask.NameToLayer("Object");
    }

    // Update is called once per frame
    void Update () {
        if(FirstTime == false){
            return;
        }
        if(Touched == false){
            if(Input.GetMouseButtonDown(0)){
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if(Physics.Raycast(ray, out hit, 500, boxLayer)){
                    // Matches by name, so any hit object with the target's name starts the drag.
                    if(hit.transform.name == target.transform.name){
                        IsFirstTouch_ = true;
                        Actor_CameraController.identity().OpenBottomCamera(true);
                        ActorScript.identity().PlayAnimation("ReadyToLaunch");
                    }
                }
            }else if(IsFirstTouch_ && Input.GetMouseButtonUp(0)){
                // Release splits x into three lanes: above 1.0 gives path 0, below -1.0 gives path
                // 2, anything else gives path 1. For example, x = -1.2 gives path 2.
                if(target.transform.localPosition.x > 1.0f){
                    path = 0;
                }else if(target.transform.localPosition.x < -1.0f){
                    path = 2;
                }else{
                    path = 1;
                }

                IsFirstTouch_ = false;
                Touched = true;
            }else if(IsFirstTouch_){
                // Converts the pointer to camera-local space, scales it by 40 and flips x and y so
                // the target moves opposite the drag. A local x of 0.03 becomes 1.2, then -1.2. x
                // is clamped to [-2, 2] and y to [defPoint.y-0.5, defPoint.y+2], while z stays 4
                // behind defPoint.
                Vector3 m = new Vector3(Input.mousePosition.x, Input.mousePosition.y , defPoint.z);
                Vector3 p = Camera.main.ScreenToWorldPoint(m);
                p = Camera.main.transform.InverseTransformPoint(p);
                float power = 40;
                p = Vector3.Scale(p, new Vector3(power, power, power));
                p.x *= -1;
                p.y *= -1;
                p.z = defPoint.z-4;
                p.x = Mathf.Max(-2,Mathf.Min(2,p.x));
                if(p.y < defPoint.y - 0.5f){
                    p.y = defPoint.y - 0.5f;
                }
                if(p.y > defPoint.y + 2.0f){
                    p.y = defPoint.y + 2.0f;
                }
                target.transform.localPosition = p;
                target.transform.LookAt(point.transform.position);
            }
        }else if(Touched == true){
            // The ease-back closes a deltaTime*20 share of the gap each frame, about a third at 60
            // fps. It ends once the squared distance is at most 0.0001, a distance of 0.01.
            if(Mathf.Abs(Vector3.SqrMagnitude(target.transform.localPosition - defPoint)) > 0.0001f)
            {
                target.transform.localPosition = Vector3.Lerp(target.transform.localPosition, defPoint, Time.deltaTime * 20.0f);
            }else{
                FirstTime = false;
                Touched = false;
                ActorScript.identity().FlyToDoor(path);
                Actor_CameraController.identity().OpenBottomCamera(false);
                Actor_CameraController.identity().OpenSideCamera();
            }
        }
    }
}

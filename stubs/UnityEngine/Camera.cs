// Stand-in for the Unity engine (UnityEngine): Camera, with real perspective projection from its transform
// over the whole screen. Nothing is rendered.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        public static Camera main
        {
            get { return Host.FindAll<Camera>().Find(camera => camera.enabled && camera.gameObject.tag == "MainCamera"); }
        }

        // Half the view's height and width at distance 1 in front of the camera.
        float HalfHeight { get { return (float)System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }
        float HalfWidth { get { return HalfHeight * aspect; } }

        // z of the result is the distance along the camera's forward axis, as in Unity.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float x = local.x / (local.z * HalfWidth), y = local.y / (local.z * HalfHeight);
            return new Vector3((x + 1f) * 0.5f * Screen.width, (y + 1f) * 0.5f * Screen.height, local.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector3 local = new Vector3((position.x * 2f - 1f) * HalfWidth * position.z, (position.y * 2f - 1f) * HalfHeight * position.z, position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 onNearPlane = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            return new Ray(onNearPlane, onNearPlane - transform.position);
        }
    }
}

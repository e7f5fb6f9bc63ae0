// Stand-in for UnityEngine.Camera: Camera.main is the first enabled camera on an active object tagged
// "MainCamera", else any such camera. Screen and world points are the same (WorldToScreenPoint and
// ScreenToWorldPoint give back what they get), so nothing depends on a projection.
using UnityStandIn;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                Camera any = null;
                foreach (Object o in Engine.FindLive(typeof(Camera)))
                {
                    Camera c = (Camera)o;
                    if (!c.enabled)
                        continue;
                    if (c.CompareTag("MainCamera"))
                        return c;
                    if (any == null)
                        any = c;
                }
                return any;
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }
}

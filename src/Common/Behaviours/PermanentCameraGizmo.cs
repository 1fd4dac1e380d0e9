/*
 * Holds a colour plus far and aspect limits beside a required Camera; GetCamera fetches that
 * Camera on its first call and caches it.
 */
using UnityEngine;

namespace Common.Behaviours {
    [RequireComponent(typeof(Camera))]
    public class PermanentCameraGizmo : MonoBehaviour
    {

        private Camera cam;
        public Color color = Color.white;
        public float maxFar = 1000f;
        public float maxAspect = 2f;

        public Camera GetCamera()
        {
            if (cam == null)
                cam = GetComponent<Camera>();
            return cam;
        }

    }

}

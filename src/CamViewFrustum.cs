using UnityEngine;

namespace CameraExtension
{
    /// <summary>
    /// Tells HoverController whether scenery hides the look-at point from a camera position: rays run
    /// from the look-at point to the camera (and, with isCheckSide, to the four corners of the near
    /// plane there) against the ground layer. The result is the distance of the closest hit from the
    /// look-at point, which the controller uses as the camera distance, or -1 when the view is clear.
    /// </summary>
    public class CamViewFrustum
    {
        // Layer 8, the ground and scenery layer MapUtil's ground ray uses.
        private const int OCCLUSION_MASK = 256;

        private Camera _camera;

        public bool isCheckSide;

        public void SetCamera(Camera camera)
        {
            _camera = camera;
        }

        public float CheckForOcclusion(Vector3 cameraPos, Vector3 lookAt)
        {
            float closest = -1f;
            check(lookAt, cameraPos, ref closest);
            if (isCheckSide && _camera != null)
            {
                Vector3 toCamera = cameraPos - lookAt;
                if (toCamera.sqrMagnitude > 0f)
                {
                    Quaternion rot = Quaternion.LookRotation(-toCamera);
                    float halfH = Mathf.Tan(_camera.fieldOfView * 0.5f * Mathf.Deg2Rad) * _camera.nearClipPlane;
                    float aspect = Screen.height > 0 ? (float)Screen.width / Screen.height : 1f;
                    Vector3 up = rot * Vector3.up * halfH;
                    Vector3 right = rot * Vector3.right * (halfH * aspect);
                    Vector3 nearCenter = cameraPos + rot * Vector3.forward * _camera.nearClipPlane;
                    check(lookAt, nearCenter + up + right, ref closest);
                    check(lookAt, nearCenter + up - right, ref closest);
                    check(lookAt, nearCenter - up + right, ref closest);
                    check(lookAt, nearCenter - up - right, ref closest);
                }
            }
            return closest;
        }

        private static void check(Vector3 from, Vector3 to, ref float closest)
        {
            Vector3 dir = to - from;
            float dist = dir.magnitude;
            if (dist <= 0f)
            {
                return;
            }
            RaycastHit hit;
            if (Physics.Raycast(new Ray(from, dir / dist), out hit, dist, OCCLUSION_MASK))
            {
                if (closest < 0f || hit.distance < closest)
                {
                    closest = hit.distance;
                }
            }
        }
    }
}

using UnityEngine;

namespace Assets.script.game.modules.input
{
    /// <summary>
    /// Keyboard control when there is no platform SDK (GameEnter adds it then): W A S D move the
    /// player like the on-screen Joystick, as a JOYSTICK_MOVE direction turned by the camera's yaw
    /// each frame, and JOYSTICK_STOP_MOVE once the keys are released.
    /// </summary>
    public class KeyBoardEvent : MonoBehaviour
    {
        private bool moving;

        void Update()
        {
            float x = (Input.GetKey(KeyCode.D) ? 1f : 0f) - (Input.GetKey(KeyCode.A) ? 1f : 0f);
            float y = (Input.GetKey(KeyCode.W) ? 1f : 0f) - (Input.GetKey(KeyCode.S) ? 1f : 0f);
            if (x == 0f && y == 0f)
            {
                if (moving)
                {
                    moving = false;
                    MsgUtil.callFunc("JOYSTICK_STOP_MOVE");
                }
                return;
            }
            moving = true;
            Camera cam = Camera.main;
            float yaw = cam == null ? 0f : cam.transform.localRotation.eulerAngles.y * Mathf.Deg2Rad;
            float sin = Mathf.Sin(yaw);
            float cos = Mathf.Cos(yaw);
            JoystickData data = default(JoystickData);
            data.deltaTime = Time.deltaTime;
            data.pos = new Vector3(x * cos + y * sin, -x * sin + y * cos, 0f).normalized;
            MsgUtil.callFunc("JOYSTICK_MOVE", data);
        }
    }
}

/*
 * Static camera effects. initShake attaches an animator controller to the main camera, and only
 * when lanType is 3. beginShake chooses the camRoot2 container, or the main camera if that is
 * missing, and stores the amplitude and duration. It registers a frame timer the first time. Each
 * tick, onFrame moves the camera randomly in x and z until the duration passes, then endShake
 * recentres the camera and removes the timer. An IS_SHOCK setting of 1 disables both the shake and
 * the animation.
 */
using UnityEngine;

public class ShakeUtil
{
    static Vector3 camPos = Vector3.zero;
    static float gap = 5.0f;
    static float shake = 2.0f;
    static float shakeStartTime = 2.0f;
    static bool shakeSwitch = false;
    static GameObject camera;
    static Animator animator;
    public static void initShake() {
        if (CommonUtil.lanType == 3) {
            LoadManager.getInstance().LoadShader(UrlManager.fixFileSuffix("/shader/maincameraaction"), onAcntionLoaded, null, null);
        }
    }
    private static void onAcntionLoaded(LoadRequest param, object paramObj)
    {
        ShaderLoadParam slp = LoadManager.getInstance().getResource(param, "Map") as ShaderLoadParam;
        RuntimeAnimatorController action = slp.getAnimatorController("mainCameraAction");
        animator = Camera.main.GetComponent<Animator>();
        if (animator == null) {
            animator = Camera.main.gameObject.AddComponent<Animator>();
        }

        animator.runtimeAnimatorController = action;
    }

    public static void playAnimatorAction(string str) {
        if (PlayerData.getInstance().getSettingValue("IS_SHOCK") == 1) {
            return;
        }
        if (animator != null) {
            animator.Play("fs_skill_normal_cam_ani");
            // Playing the normal clip and forcing Update(0) applies that state at once, so playing
            // str afterwards starts it from the beginning even if it was already running.
            animator.Update(0);
            animator.Play(str);
        }
    }

    public static void beginShake(float time = 0.4f,float gapPos = 0.2f,float delay = 0.01f) {
         
        if (PlayerData.getInstance().getSettingValue("IS_SHOCK") == 1) {
            return;
        }
        if (camera == null) {
            camera = ContainerUtil.getConainer("camRoot2");
            if (camera == null) {
                camera = Camera.main.gameObject;
            }
        }
        
        // A call made while already shaking overwrites the amplitude and duration and restarts the
        // timing, but adds no second timer.
        gap = gapPos;
        shake = time;
        shakeStartTime = Time.realtimeSinceStartup;
        if (!shakeSwitch) {
            shakeSwitch = true;
            FrameTimerManager.getInstance().add("shake", 0.01f, onFrame, -1, null, 10);
            // Applies the first offset right away instead of waiting for the first tick.
            onFrame(0);
        }
    }

    static void onFrame(float f) {
        // Each axis is drawn from [-gap, gap]; for example, gap 0.2 keeps x and z within 0.2 of
        // the origin, and y stays 0.
        float per1 = UnityEngine.Random.Range(-gap, gap);
        float per2 = UnityEngine.Random.Range(-gap,gap);
        camera.transform.localPosition = new Vector3(per1,0,per2);
        if (Time.realtimeSinceStartup - shakeStartTime >= shake) {
            endShake();
        }
    }

    /// <summary>
    /// endShake dereferences camera, so it is only called once beginShake has chosen one.
    /// </summary>
    public static void stopShake() {
        if (camera != null)
            endShake();
    }
    public static void endShake() {

        if (shakeSwitch)
        {
            shakeSwitch = false;
            camera.transform.localPosition = Vector3.zero;
            FrameTimerManager.getInstance().removeCallback(onFrame);

        }
    }
}

using UnityEngine;

/// <summary>
/// Frame-rate meter on the camera root: fps holds the frames per second of the last half second of
/// real time (the on-screen display of it is the renderer's part).
/// </summary>
public class HUDFPS : MonoBehaviour
{
    public float fps;
    private float spanStart;
    private int frames;

    void Update()
    {
        frames++;
        float span = Time.realtimeSinceStartup - spanStart;
        if (span >= 0.5f)
        {
            fps = frames / span;
            frames = 0;
            spanStart = Time.realtimeSinceStartup;
        }
    }
}

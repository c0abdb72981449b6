/// <summary>
/// Holds shared UI constants: the window layers step by 1000 from BASE_LAYER 500 up to
/// MAX_TOP_WINDOW_LAYER 6500, the H values are half the default 1280x720 size, and the static
/// fields, unlike the consts, can be reassigned at runtime.
/// </summary>
public class MainWinDefine
{
    public const float SCENE_UI_SCALE = 0.012f;

    public const int DEFAULT_SHADOW_SIZE = 80;

    public const int BASE_LAYER = 500;

    public const int NEW_TIPS_LAYER = 1500;

    public const int FULL_WINDOW_LAYER = 2500;

    public const int NORMAL_WINDOW_LAYER = 3500;

    public const int TIPS_WINDOW_LAYER = 4500;

    public const int GUIDE_WINDOW_LAYER = 5500;

    public const int MAX_TOP_WINDOW_LAYER = 6500;

    public static int DEFAULT_WIDTH = 1280;

    public static int DEFAULT_HEIGHT = 720;

    public static int DEFAULT_H_WIDTH = 640;

    public static int DEFAULT_H_HEIGHT = 360;
    
    public static int V_width = 1280;

    public static int V_height = 720;

    public static int bgWidth = 1280;

    public static int bgHeight = 720;
}

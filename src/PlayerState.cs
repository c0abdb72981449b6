/// <summary>
/// Bits of UsData.curState that UserPlayer sets. FLY and JUMP are also compared with
/// getRideState(): FLY is the flying-mount ride state (AnimatorControl ride type 1, where the body
/// idles while the mount moves), and JUMP is a value no ride state takes, so only acting turns the
/// face to the camera.
/// </summary>
public static class PlayerState
{
    public const int FIGHT = 0;
    public const int FLY = 1;
    public const int SWIM = 3;
    public const int JUMP = 5;
}

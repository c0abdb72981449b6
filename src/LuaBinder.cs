/*
 * Spreads the registration of wrap classes with the Lua state over several calls. One static list
 * is shared by Bind and firstBind, so Bind must run before firstBind. firstBind drains that list
 * from the front, a fixed number per call, keeping each frame's share of the work small.
 * sencondBind belongs only after firstBind has returned true.
 */
using System.Collections.Generic;
using LuaInterface;

/// <summary>
/// Registers the wraps with the Lua state. Bind queues one LuaBindFun per wrap, in the module its name
/// implies and with base classes before the classes that derive from them; firstBind runs the queue a part
/// at a time on LuaManager's ticks and answers true once every wrap is registered; sencondBind then runs
/// the main module, which defines the globals (addLuaWindow ...) that LuaManager calls next.
/// </summary>
public static class LuaBinder
{
    /// <summary>
    /// Bind queues 95 entries, so successive firstBind calls register 20, 20, 20, 20 and then 15.
    /// The fifth call is the first to return true. A larger value means fewer, longer calls.
    /// </summary>
    private const int BINDS_PER_TICK = 20;
    /// <summary>
    /// Holds only the wraps not yet registered, with the next one to run at index 0.
    /// </summary>
    private static List<LuaBindFun> binds = new List<LuaBindFun>();

    public static void Bind(LuaState L)
    {
        // Clearing first makes a repeated Bind replace the queue instead of appending a second
        // copy of every wrap.
        binds.Clear();
        // Each LuaBindFun pairs a wrap's Register method with the state. Any extra strings name
        // the Lua module the wrap is registered in.
        binds.Add(new LuaBindFun(AESClassWrap.Register, L));
        binds.Add(new LuaBindFun(ActingManagerWrap.Register, L));
        binds.Add(new LuaBindFun(ActionControlWrap.Register, L));
        binds.Add(new LuaBindFun(ThingDataWrap.Register, L));
        binds.Add(new LuaBindFun(AnDataWrap.Register, L));
        binds.Add(new LuaBindFun(ThingPlayerWrap.Register, L));
        binds.Add(new LuaBindFun(ThingUtilWrap.Register, L));
        binds.Add(new LuaBindFun(AnimalPlayerWrap.Register, L));
        binds.Add(new LuaBindFun(AudioUtilWrap.Register, L));
        binds.Add(new LuaBindFun(DisplayObjectWrap.Register, L));
        binds.Add(new LuaBindFun(UIComponentWrap.Register, L));
        binds.Add(new LuaBindFun(SimpleComponentWrap.Register, L));
        binds.Add(new LuaBindFun(AtlasImageWrap.Register, L));
        binds.Add(new LuaBindFun(ProgressBarWrap.Register, L));
        binds.Add(new LuaBindFun(TextFieldWrap.Register, L));
        binds.Add(new LuaBindFun(ButtonWrap.Register, L));
        binds.Add(new LuaBindFun(CameraControlWrap.Register, L));
        binds.Add(new LuaBindFun(ChatRecordSoundWrap.Register, L));
        binds.Add(new LuaBindFun(ChatUtilWrap.Register, L));
        binds.Add(new LuaBindFun(CheckBoxWrap.Register, L));
        binds.Add(new LuaBindFun(CommonUtilWrap.Register, L));
        binds.Add(new LuaBindFun(ConfigManagerWrap.Register, L));
        binds.Add(new LuaBindFun(ConnectionManagerWrap.Register, L));
        binds.Add(new LuaBindFun(ConnectionWrap.Register, L));
        binds.Add(new LuaBindFun(ConstParamWrap.Register, L));
        binds.Add(new LuaBindFun(CooperateMountDataWrap.Register, L));
        binds.Add(new LuaBindFun(CooperateMountWrap.Register, L));
        binds.Add(new LuaBindFun(CreateRoleModelWrap.Register, L));
        binds.Add(new LuaBindFun(CreateRoleSceneControllerWrap.Register, L));
        binds.Add(new LuaBindFun(EffectManagerWrap.Register, L));
        binds.Add(new LuaBindFun(EquationWrap.Register, L));
        binds.Add(new LuaBindFun(FightControlWrap.Register, L));
        binds.Add(new LuaBindFun(FilterTextWrap.Register, L));
        binds.Add(new LuaBindFun(FormulaUtilWrap.Register, L));
        binds.Add(new LuaBindFun(ImageManagerWrap.Register, L));
        binds.Add(new LuaBindFun(ImageWrap.Register, L));
        binds.Add(new LuaBindFun(JingLingAddDataWrap.Register, L));
        binds.Add(new LuaBindFun(JoystickWrap.Register, L));
        binds.Add(new LuaBindFun(LanUtilWrap.Register, L));
        binds.Add(new LuaBindFun(LangDefineWrap.Register, L));
        binds.Add(new LuaBindFun(LoadManagerWrap.Register, L));
        binds.Add(new LuaBindFun(LuaInterface_EventObjectWrap.Register, L, "LuaInterface"));
        binds.Add(new LuaBindFun(LuaInterface_LuaFieldWrap.Register, L, "LuaInterface"));
        binds.Add(new LuaBindFun(LuaInterface_LuaPropertyWrap.Register, L, "LuaInterface"));
        binds.Add(new LuaBindFun(LuaUtilWrap.Register, L));
        binds.Add(new LuaBindFun(MaskObjWrap.Register, L));
        binds.Add(new LuaBindFun(ModelPlayerWrap.Register, L));
        binds.Add(new LuaBindFun(MonsterDataWrap.Register, L));
        binds.Add(new LuaBindFun(MpDataWrap.Register, L));
        binds.Add(new LuaBindFun(MsgPacketWrap.Register, L));
        binds.Add(new LuaBindFun(MsgUtilWrap.Register, L));
        binds.Add(new LuaBindFun(NpcPlayerWrap.Register, L));
        binds.Add(new LuaBindFun(OperateAlertWrap.Register, L));
        binds.Add(new LuaBindFun(PhpDefineDataWrap.Register, L));
        binds.Add(new LuaBindFun(PlayerDataWrap.Register, L));
        binds.Add(new LuaBindFun(ProtolBufferWrap.Register, L));
        binds.Add(new LuaBindFun(UsDataWrap.Register, L));
        binds.Add(new LuaBindFun(RoleDataWrap.Register, L));
        binds.Add(new LuaBindFun(SDKInterfaceWrap.Register, L));
        binds.Add(new LuaBindFun(ServerConfigWrap.Register, L));
        // Several strings give a nested module path, so this wrap sits in
        // System.Collections.Generic.
        binds.Add(new LuaBindFun(System_Collections_Generic_KeyValuePairWrap.Register, L, "System", "Collections", "Generic"));
        binds.Add(new LuaBindFun(System_Collections_IEnumeratorWrap.Register, L, "System", "Collections"));
        binds.Add(new LuaBindFun(System_NullObjectWrap.Register, L, "System"));
        binds.Add(new LuaBindFun(TextInputWrap.Register, L));
        binds.Add(new LuaBindFun(TimeTransformWrap.Register, L));
        binds.Add(new LuaBindFun(TweenUtilWrap.Register, L));
        // Nested types such as these sprite enums are registered in a module named after their
        // enclosing class.
        binds.Add(new LuaBindFun(UIBasicSprite_AdvancedTypeWrap.Register, L, "UIBasicSprite"));
        binds.Add(new LuaBindFun(UIBasicSprite_FillDirectionWrap.Register, L, "UIBasicSprite"));
        binds.Add(new LuaBindFun(UIBasicSprite_TypeWrap.Register, L, "UIBasicSprite"));
        binds.Add(new LuaBindFun(UICreateWrap.Register, L));
        binds.Add(new LuaBindFun(UIEffectWrap.Register, L));
        binds.Add(new LuaBindFun(UILabel_EffectWrap.Register, L, "UILabel"));
        binds.Add(new LuaBindFun(UIModelTextureWrap.Register, L));
        binds.Add(new LuaBindFun(UIPanelWrap.Register, L));
        binds.Add(new LuaBindFun(UIPanel_RenderQueueWrap.Register, L, "UIPanel"));
        binds.Add(new LuaBindFun(UITweener_StyleWrap.Register, L, "UITweener"));
        binds.Add(new LuaBindFun(UIWidgetContainerWrap.Register, L));
        binds.Add(new LuaBindFun(UnityEngine_CameraClearFlagsWrap.Register, L, "UnityEngine"));
        binds.Add(new LuaBindFun(UnityEngine_CoroutineWrap.Register, L, "UnityEngine"));
        binds.Add(new LuaBindFun(UnityEngine_GameObjectWrap.Register, L, "UnityEngine"));
        binds.Add(new LuaBindFun(UnityEngine_PlayModeWrap.Register, L, "UnityEngine"));
        binds.Add(new LuaBindFun(UnityEngine_QueueModeWrap.Register, L, "UnityEngine"));
        binds.Add(new LuaBindFun(UnityEngine_RuntimePlatformWrap.Register, L, "UnityEngine"));
        binds.Add(new LuaBindFun(UnityEngine_TrackedReferenceWrap.Register, L, "UnityEngine"));
        binds.Add(new LuaBindFun(UnityEngine_WrapModeWrap.Register, L, "UnityEngine"));
        binds.Add(new LuaBindFun(UpdateResourceBackgroundWrap.Register, L));
        binds.Add(new LuaBindFun(UploadManagerWrap.Register, L));
        binds.Add(new LuaBindFun(VariableParamWrap.Register, L));
        binds.Add(new LuaBindFun(VersionWrap.Register, L));
        binds.Add(new LuaBindFun(VideoImageWrap.Register, L));
        binds.Add(new LuaBindFun(WinParamWrap.Register, L));
        binds.Add(new LuaBindFun(WindowManangerWrap.Register, L));
        binds.Add(new LuaBindFun(WorldMapUtilWrap.Register, L));
        binds.Add(new LuaBindFun(ActionStateWrap.Register, L));
        binds.Add(new LuaBindFun(CamEffectItemWrap.Register, L));
    }

    /// <summary>
    /// With an empty queue, either before Bind or after every wrap has run, nothing executes and
    /// the call returns true.
    /// </summary>
    public static bool firstBind(LuaState L)
    {
        // The loop stops at whichever comes first, 20 executions or an empty list, so the final
        // call can run fewer than 20.
        for (int i = 0; i < BINDS_PER_TICK && binds.Count > 0; i++)
        {
            // Entries run from the front and are removed only after executing, so wraps register
            // in exactly the order Bind queued them.
            binds[0].exec(L);
            binds.RemoveAt(0);
        }
        // Stays false while any entry is left, so the caller keeps calling on later ticks until
        // this turns true.
        return binds.Count == 0;
    }

    public static void sencondBind(LuaState L)
    {
        // Loads and runs the Lua module named main. Calling this earlier would run main while some
        // wrap classes are still missing from the state.
        L.Require("main");
    }
}

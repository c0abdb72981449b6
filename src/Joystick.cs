/// <summary>
/// Runs an on-screen joystick. Pressing a nearly transparent 185x185 hit area starts tracking.
/// While tracking, a timer callback reads the pointer, clamps the knob around the base and
/// normalizes the offset. It then rotates the offset by the main camera's yaw and broadcasts
/// JOYSTICK_MOVE. The shouldLatchFinger property owns the timer: setting it true registers
/// onUpdate, and setting it false removes onUpdate and sends JOYSTICK_STOP_MOVE. Release and scene
/// change reset the knob and stop tracking.
/// </summary>
public class Joystick : DisplayObject
{
	private UnityEngine.Vector3 position;

	private UnityEngine.Vector2 mousePosition;

	private AtlasImage gui;

	private AtlasImage bg;

	private AtlasImage joySkill;

	private AtlasImage b;

	/// <summary>
	/// Divides knob offsets into stick units and is the distance a clamped knob is placed at.
	/// </summary>
	private int halfTouchArea = 95;

	private UnityEngine.Transform bgTrans;

	private UnityEngine.Transform guiTrans;

	/// <summary>
	/// False until the first update after a press, which places the base under the finger.
	/// </summary>
	private bool isLocation;

	/// <summary>
	/// Only consulted when two or more touches are active.
	/// </summary>
	private int fingerId;

	/// <summary>
	/// Distance from the base beyond which getPoint clamps the knob.
	/// </summary>
	private int radius = 100;

	private int msgKey = -1;

	private bool _shouldLatchFinger;

	public Joystick(UnityEngine.GameObject go)
		: base(go)
	{
		buildShowItem();
	}

	protected override void buildShowItem()
	{
		base.buildShowItem();
		base.content.name = "Joystick";
		gui = UICreate.createUIAtlasImage(base.content, "mainWindow_atlas", "ui_zhujiemian_widget_11", 0, 0, 0, 0);
		gui.depth = 3;
		bg = UICreate.createUIAtlasImage(base.content, "mainWindow_atlas", "ui_zhujiemian_widget_10", 0, 0, 0, 0);
		bg.depth = 2;
		b = UICreate.createUIAtlasImage(base.content, "common_atlas_1", "ui_common_black_50", 0, 0, 185, 185);
		b.depth = 5;
		// Near-zero alpha keeps the hit area visible to input but not to the eye.
		b.alpha = 0.01f;
		b.addClickFuntion(onMouseDown);
		b.addMouseUpFuntion(onMouseUp);
		ResetJoystick();
		msgKey = MsgUtil.addEventListener("SCENE_CHANGE", onSceneChange);
	}

	public override void dispose()
	{
		// Stops the update callback before the display object is torn down.
		FrameTimerManager.getInstance().removeCallback(onUpdate);
		base.dispose();
		if (msgKey > 0)
		{
			MsgUtil.removeEventListener("SCENE_CHANGE", msgKey);
			msgKey = -1;
		}
	}

	private void onSceneChange(object o)
	{
		ResetJoystick();
		shouldLatchFinger = false;
	}

	private void onMouseDown(UnityEngine.GameObject go)
	{
		if (!shouldLatchFinger)
		{
			// Remembers the finger that began this frame, so multi-touch updates follow it.
			for (int i = 0; i < UnityEngine.Input.touchCount; i++)
			{
				if (UnityEngine.Input.GetTouch(i).phase == UnityEngine.TouchPhase.Began)
				{
					fingerId = UnityEngine.Input.GetTouch(i).fingerId;
				}
			}
			shouldLatchFinger = true;
			MsgUtil.callFunc("JOYSTICK_CLICK");
		}
	}

	private void onMouseUp(UnityEngine.GameObject go)
	{
		for (int i = 0; i < UnityEngine.Input.touchCount; i++)
		{
			if (UnityEngine.Input.GetTouch(i).phase == UnityEngine.TouchPhase.Began)
			{
				fingerId = UnityEngine.Input.GetTouch(i).fingerId;
			}
		}
		ResetJoystick();
		shouldLatchFinger = false;
	}

	private bool shouldLatchFinger
	{
		get
		{
			return _shouldLatchFinger;
		}
		set
		{
			_shouldLatchFinger = value;
			if (_shouldLatchFinger)
			{
				// Starts repeated onUpdate calls while the stick is held.
				FrameTimerManager.getInstance().add("Joystick", 0.01f, onUpdate, -1, null, 10);
				return;
			}
			FrameTimerManager.getInstance().removeCallback(onUpdate);
			MsgUtil.callFunc("JOYSTICK_STOP_MOVE");
		}
	}

	private void onUpdate(float deltaTime = 0f)
	{
		if (!shouldLatchFinger)
		{
			return;
		}
		if (bgTrans == null)
		{
			bgTrans = bg.mainContent.transform;
		}
		if (guiTrans == null)
		{
			guiTrans = gui.mainContent.transform;
		}
		// With zero or one touch the mouse position stands in for the pointer.
		if (UnityEngine.Input.touchCount == 0 || UnityEngine.Input.touchCount == 1)
		{
			mousePosition.x = UnityEngine.Input.mousePosition.x;
			mousePosition.y = UnityEngine.Input.mousePosition.y;
		}
		else
		{
			for (int i = 0; i < UnityEngine.Input.touchCount; i++)
			{
				if (UnityEngine.Input.GetTouch(i).fingerId == fingerId)
				{
					mousePosition = UnityEngine.Input.GetTouch(i).position;
					break;
				}
			}
		}
		// Screen to UI world, then into this control's local space, so it compares with the knob
		// and base localPositions.
		UnityEngine.Vector3 vector = UICamera.mainCamera.ScreenToWorldPoint(mousePosition);
		mousePosition = base.content.transform.InverseTransformPoint(vector);
		if (!isLocation)
		{
			// First update after a press: base and knob jump to the touch point, so the offset is
			// zero that frame.
			guiTrans.localPosition = mousePosition;
			bgTrans.localPosition = guiTrans.localPosition;
			bg.setEnable(true);
			gui.setEnable(true);
			isLocation = true;
		}
		else
		{
			guiTrans.localPosition = getPoint(mousePosition);
		}
		mousePosition.x = guiTrans.localPosition.x / (float)halfTouchArea;	
		mousePosition.y = guiTrans.localPosition.y / (float)halfTouchArea;
		// Base at (0,0) and knob at (95,0) give position (1,0).
		position = (guiTrans.localPosition - bgTrans.localPosition) / halfTouchArea;
		if (absProfile(position.x) < 0f)
		{
			position.x = 0f;
		}
		if (absProfile(position.y) < 0f)
		{
			position.y = 0f;
		}
		// Offsets with an exact zero component send no move event.
		if (position.x != 0f && position.y != 0f)
		{
			UnityEngine.Vector3 eulerAngles = UnityEngine.Camera.main.transform.localRotation.eulerAngles;
			// Yaw 90 gives sin 1 and cos 0, so pushing up (0,1) becomes (1,0).
			float num = (float)(System.Math.Sin((double)eulerAngles.y * 3.1415926535897931 / 180.0) * 1.0);
			float num2 = (float)(System.Math.Cos((double)eulerAngles.y * 3.1415926535897931 / 180.0) * 1.0);
			float x = position.x * num2 + position.y * num;
			float y = -position.x * num + position.y * num2;
			position.Set(x, y, 0f);
			JoystickData data = default(JoystickData);
			data.deltaTime = deltaTime;
			data.pos = position;
			MsgUtil.callFunc("JOYSTICK_MOVE", data);
		}
	}

	private UnityEngine.Vector2 getPoint(UnityEngine.Vector2 p)
	{
		if (bgTrans == null)
		{
			bgTrans = bg.mainContent.transform;
		}
		float x = bgTrans.localPosition.x;
		float y = bgTrans.localPosition.y;
		// Distance and angle in degrees from the base to the point.
		double num = System.Math.Sqrt(System.Math.Pow((double)(x - p.x), 2.0) + System.Math.Pow((double)(y - p.y), 2.0));
		double num2 = System.Math.Atan2((double)p.y - (double)y, (double)p.x - (double)x) * 180.0 / 3.1415926535897931;
		// Base (0,0), point (200,0): 200 > 100, angle 0, so it returns (95,0); point (90,0) comes
		// back unchanged.
		if (num > (double)radius)
		{
			return new UnityEngine.Vector2
			{
				x = (float)((double)x + System.Math.Cos(num2 * 3.1415926535897931 / 180.0) * (double)halfTouchArea),
				y = (float)((double)y + System.Math.Sin(num2 * 3.1415926535897931 / 180.0) * (double)halfTouchArea)
			};
		}
		return p;
	}

	private float absProfile(float value)
	{
		if (!(value > 0f))
		{
			return -value;
		}
		return value;
	}

	private void ResetJoystick()
	{
		if (gui != null)
		{
			position = UnityEngine.Vector2.zero;
			gui.setLocation(0f, 0f);
			bg.setLocation(0f, 0f);
			bg.setEnable(true);
			gui.setEnable(true);
		}
		isLocation = false;
	}
}

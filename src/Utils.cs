/*
 * Provides a sequential binary reader and writer, a scrolling announcement window and a scene-exit
 * config type. ByteArray reads at a moving pos cursor with BitConverter, so byte order is the
 * machine's own and must match what WriteByteArray produced. Strings carry a 16-bit length prefix
 * and byte lists a 32-bit one. BulletinBoardWindow queues announcements by priority and scrolls
 * each one across a clipped panel on a frame timer. It moves on to the next once the current one
 * leaves the left edge, and closes when the queue is empty.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class ByteArray
{
	public byte[] bytes;
	public int pos;
	public ByteArray(byte[] bytes)
	{
		this.bytes = bytes == null ? new byte[0] : bytes;
	}

	public int readInt32()
	{
		int i = BitConverter.ToInt32(bytes, pos);
		pos += 4;
		return i;
	}

	public byte[] readByteList()
	{
		// The 4-byte length comes first. A negative or oversized value makes the allocation or
		// Array.Copy throw.
		int len = readInt32();
		byte[] data = new byte[len];
		Array.Copy(bytes, pos, data, 0, len);
		pos += len;
		return data;
	}
	public int readInt16()
	{
		Int16 i = BitConverter.ToInt16(bytes, pos);
		pos += 2;
		return i;
	}
	public int readInt8()
	{
		byte i = bytes[pos];
		pos += 1;
		return i;
	}
	public byte readByte()
	{
		byte i = bytes[pos];
		pos += 1;
		return i;
	}
	public bool readBool()
	{
		// BitConverter.ToBoolean treats any nonzero byte as true.
		bool i = BitConverter.ToBoolean(bytes, pos);
		pos += 1;
		return i;
	}
	public float readFloat32()
	{
		float fv = BitConverter.ToSingle(bytes, pos);
		pos += 4;
		return fv;
	}


	public string readString()
	{
		int len = readInt16();
		string s = System.Text.Encoding.UTF8.GetString(bytes, pos, len);
		pos += len;

		return s;
	}
}

public class WriteByteArray
{
	private List<byte> byteSource = new List<byte>();

	public WriteByteArray()
	{
	}

	public void clear()
	{
		byteSource.Clear();
	}

	public byte[] getBytes()
	{
		return byteSource.ToArray();
	}

	public void writeByteList(byte[] bytes)
	{
		// The 4-byte length prefix matches what readByteList expects.
		writeInt32(bytes.Length);
		byteSource.AddRange(bytes);
	}
	public void writeBoolean(bool val)
	{
		// BitConverter emits a single byte for a bool, matching readBool's 1-byte step.
		byte[] bytes = BitConverter.GetBytes(val);
		byteSource.AddRange(bytes);
	}

	public void writeInt32(int val)
	{
		Int32 len;
		len = val;
		byte[] bytes = BitConverter.GetBytes(len);
		byteSource.AddRange(bytes);
	}

	public void writeInt16(short val)
	{
		byte[] bytes = BitConverter.GetBytes(val);
		byteSource.AddRange(bytes);
	}

	public void writeBool(bool val)
	{
		byte[] bytes = BitConverter.GetBytes(val);
		byteSource.AddRange(bytes);
	}
	
	public void writeByte(byte val)
	{
		byteSource.Add(val);	
	}

	public void writeString(string str)
	{
		Int16 len;
		byte[] bytes = System.Text.Encoding.UTF8.GetBytes(str);
		// The prefix is the UTF-8 byte count, not the character count: "ab" writes 2, and one
		// 3-byte CJK character writes 3.
		len = (short)bytes.Length;
		writeInt16(len);
		byteSource.AddRange(bytes);
	}
}

public class BulletinBoardWindow : Window
{
	private AtlasImage bgSp;
	private GameObject maskObj;
	private UIPanel maskPanel;

	public BulletinBoardWindow()
	{
		_isModel = false;
		_showBg = false;
		_showClose = false;
		winWidth = 1000;
		winHeight = 40;
		_layer = 6500;
		list = new List<BulletinVo>();
	}

	public override void dispose()
	{
		base.dispose();
		FrameTimerManager.getInstance().removeCallback(onEnterFrame);
	}

	BulletinContent container;
	protected override void buildShowItem()
	{
		base.buildShowItem();
		gameObject.name = "BulletinBoardWindow";
		bgSp = UICreate.createUIAtlasImage(content, "iconantlas2", "guangbo_bg", 0, 0);
		bgSp.setDepth(1);
		bgSp.SetDimensions(1000, 42);
		maskObj = UICreate.createGameObject(content);
		maskPanel = maskObj.AddComponent<UIPanel>();
		maskPanel.depth = _depth + 10;
		maskPanel.startingRenderQueue = _depth + 10;
		maskPanel.renderQueue = UIPanel.RenderQueue.StartAt;
		maskPanel.clipping = UIDrawCall.Clipping.SoftClip;
		maskPanel.clipSoftness = new Vector2(2, 2);
		maskPanel.clipOffset = Vector2.zero;
		maskPanel.anchorOffset = false;
		maskPanel.widgetsAreStatic = false;
		// The clip region is 900 wide and centred, spanning x from -450 to 450, which is where the
		// scroll bounds of 450 and -450 come from.
		maskPanel.baseClipRegion = new Vector4(0, 0, 900, 50);
		container = new BulletinContent(maskObj);
		content.transform.localPosition = new Vector3(0, MainWinDefine.V_height / 2 - 108);

	}

	List<BulletinVo> list;
	private bool isRunning;
	void updateData()
	{
		if (list.Count > 0)
		{
			container.setText(list[0].content);
			list.RemoveAt(0);
			// Each message starts at the right clip edge.
			containerPos = 450;
			if (!isRunning)
			{
				isRunning = true;
				// isRunning keeps a second timer from being added while one is already active.
				FrameTimerManager.getInstance().add("onEnterFrame", 0.02f, onEnterFrame, -1, null, 10);
			}
		}
		else
		{
			// Closes the window once the queue is empty.
			onClose(null);
		}

	}

	float _curPos;
	float containerPos
	{
		get
		{
			return _curPos;
		}
		set
		{
			_curPos = value;
			container.setLocation(_curPos, 0f);
		}
	}
	const float RUN_SPEED = 4;
	void onEnterFrame(float deltaTime = 0)
	{
		containerPos -= RUN_SPEED;
		// A message is done when its right end passes the left clip edge. With a width of 300 the
		// limit is -750, so starting from 450 takes (450+750)/4 = 300 ticks.
		int limitX = (int)(-450 - container.getWidth());
		if (containerPos <= limitX)
		{
			updateData();
		}
	}

	protected override void doShowData(object val)
	{
		base.doShowData(val);
		BulletinVo vo = val as BulletinVo;
		// The announcement is queued circle times, so circle 3 shows it three times.
		for (int i = 0; i < vo.circle; i++)
		{
			list.Add(vo);
		}
		// After sorting, the lowest priority value sits at index 0, which updateData shows next.
		list = sort(list);

		// Only one item is dropped per call, and it is the one that would have shown next.
		if (list.Count > 20)
		{
			list.RemoveAt(0);
		}
		if (!isRunning)
		{
			updateData();
		}
	}


	/*
    按priority升序排序
    */
	List<BulletinVo> sort(List<BulletinVo> list)
	{
		// An in-place exchange sort taking O(n²) time. It is not stable, so entries with equal
		// priorities may change order.
		int len = list.Count;
		BulletinVo val;

		for (int i = 0; i < len; i++)
		{
			for (int j = i + 1; j < len; j++)
			{
				int prev = list[i].priority;
				int next = list[j].priority;
				if (prev > next)
				{
					val = list[i];
					list[i] = list[j];
					list[j] = val;
				}
			}
		}
		return list;
	}
}

public class ExitsSceneConfigData : BaseSceneConfigData
{
	public int targetScene;
	public string targetName;
}

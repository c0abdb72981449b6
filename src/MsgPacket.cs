/// <summary>
/// Carries a message id, text, error number and raw payload; data is tagged for ToLua's byte-buffer
/// handling.
/// </summary>
public class MsgPacket
{
	public int id;
	public string msgStr;
	public int errno;
	[LuaInterface.LuaByteBuffer]public byte[] data;
}

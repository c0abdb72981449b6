/*
 * Keeps one TCP connection to a game server: it frames outgoing messages and turns incoming bytes
 * into dispatched messages. connect or reconnect opens the socket, and connectCallback resets the
 * sequence counter and announces CONNECT_SUCCESS. Each call to onBagTimer does one socket read
 * into buffer, splits the bytes into packets queued in bagArray, and hands up to bagMax of them to
 * handler for Lua and C# dispatch. Outgoing packets go through toSocketByteArrayMsg or sendBytes
 * to SendToSocket, which all share the _serialNumber counter. Socket failures go to
 * closeConnection, whose reaction depends on socket_type.
 */
using System;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Collections.Generic;
using Proto;
using LuaInterface;

public class Connection
{
	/// <summary>
	/// These are the values for socket_type; closeConnection reacts only to MAIN_SOCKET and
	/// VALIDATION_SOCKET.
	/// </summary>
	public const int MAIN_SOCKET = 1;
	public const int CHAT_SOCKET = 2;
	public const int KUAFU_SOCKET = 3;
	public const int VALIDATION_SOCKET = 4;
	
	public string server;
	public int port;

	/// <summary>
	/// Collects received bytes until split() can return whole packets; close() clears it.
	/// </summary>
	private ByteArrayBuffer buffer;

	private Socket socket;

	private static MsgPacket mp = new MsgPacket();

	private System.Timers.Timer bagTimer;
	
	//每次tick之后最多处理的消息数
	public int bagMax = 30;
	
	//统一包结构 len(不包含自己) + 序列号 + 消息号 + 错误码 + 消息数据
	
	private List<byte[]> bagArray = new List<byte[]>();
	
	/// <summary>
	/// Sequence number written into each outgoing header; it is reset to 0 on every successful
	/// connect and advanced once per packet.
	/// </summary>
	private int _serialNumber = 0;
	
	private bool is_abort;
	
	public int socket_type;
	public bool isIP = true;
	public bool isIPv4 = true;

	/// <summary>
	/// Shared scratch space for the 8-byte header handed to ByteCode.setHead in
	/// decodeSocketByteArray.
	/// </summary>
	private byte[] head = new byte[8];
	/// <summary>
	/// Receive scratch buffer; one socket read per tick takes at most 4096 bytes.
	/// </summary>
	private byte[] bytes = new byte[4096];
	/// <summary>
	/// Reused as the entire packet for header-only BaseCmd messages.
	/// </summary>
	private byte[] bytes_16 = new byte[16];

	public Connection(string server, int port, int socket_type)
	{
		buffer = new ByteArrayBuffer();
		
		this.socket_type = socket_type;
		
		setServerInfo(server, port);
	}
	
	private void setServerInfo(string server, int port)
	{

		if (server != null)
		{
			this.server = server;
		}
		
		if (port > 0)
		{
			this.port = port;
		}
	}

	/// <summary>
	/// Stores server and port, then connects synchronously, waiting up to 8 seconds. The return
	/// value is false on every path, so callers learn the outcome from connectCallback's
	/// CONNECT_SUCCESS message or from closeConnection.
	/// </summary>
	public bool connect(string server, int port,  bool bShowTips= true)
	{

		setServerInfo(server, port);
        isIPv4 = SDKInfo.isIPv4;
        // Only the local server parameter is converted; the field keeps the original text, and
        // reconnect converts it again.
        if (!isIPv4)
        {
            server = FromIPv4ToIPv6(server);
        }

        if (socket == null)
		{
		    if (isIPv4)
		    {
                socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            }
		    else
		    {
                socket = new Socket(AddressFamily.InterNetworkV6, SocketType.Stream, ProtocolType.Tcp);
		    }
        }

		// ReuseAddress is set only for IPv4 sockets.
		if (isIPv4)
		{
		    socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, 1);
		}

		// A socket that is already connected is left untouched.
		if (socket.Connected)
		{
			return false;
		}
		
		IPEndPoint ipe;
	        if (isIPv4)
           {
                ipe = new IPEndPoint(IPAddress.Parse(server), port);
           }
	        else
	        {
	        // FromIPv4ToIPv6 clears isIP when the host is not dotted numbers, so a host name is
	        // resolved by DNS and its first address is used.
	        if (isIP)
	        {
                ipe = new IPEndPoint(IPAddress.Parse(server), port);
			}
	        else
	        {
	                ipe = new IPEndPoint(Dns.GetHostEntry(server).AddressList[0], port);
            }
	        }

		IAsyncResult async;
		try
		{
			// connectCallbackLog only logs; success is detected below from the wait result and
			// socket.Connected.
			async = socket.BeginConnect(ipe, new AsyncCallback(connectCallbackLog), socket);
		}
		catch (ArgumentNullException)
		{
			if (bShowTips)
			{
				closeConnection(LanUtil.getValue(10001));
			}
			return false;
		}
		catch (SocketException)
		{
			if (bShowTips)
			{
				closeConnection(LanUtil.getValue(10001));
			}
			return false;
		}
		catch (ObjectDisposedException)
		{
			if (bShowTips)
			{
				closeConnection(LanUtil.getValue(10001));
			}
			return false;
		}
		catch (System.Security.SecurityException)
		{
			if (bShowTips)
			{
				closeConnection(LanUtil.getValue(10001));
			}
			return false;
		}
		catch (InvalidOperationException)
		{
			if (bShowTips)
			{
				closeConnection(LanUtil.getValue(10001));
			}
			return false;
		}

		//等待时间为8秒
		bool success = false;
		try
		{
			// WaitOne returns false if the attempt has not finished within 8000 ms.
			success = async.AsyncWaitHandle.WaitOne(8000, true);
		}
		catch (SocketException e)
		{
			UnityEngine.Debug.Log("Failed to connect=>" + e);
		}
		// The connected state is checked first. A socket that did not connect reports an error
		// when bShowTips is set. A connected socket whose wait timed out is closed. Only otherwise
		// does connectCallback run, here on the calling thread.
		if (socket == null || (socket != null && !socket.Connected))
		{
			if (bShowTips)
			{
				closeConnection(LanUtil.getValue(10001));
			}
		}
		else if (!success)
		{
			close();
		}
		else
		{
			connectCallback(null);
		}
		return false;
	}
	
	/// <summary>
	/// Reuses an existing disconnected socket. Because close() sets socket to null, this returns at
	/// once after close, and connect must be used instead.
	/// </summary>
	public void reconnect()
	{
		if (socket == null || socket.Connected)
		{
			return;
		}
		
		string host = isIPv4 ? server : FromIPv4ToIPv6(server);
		IPAddress addr;
		// A host that is not a literal address is resolved, and the first address in the socket's
		// own address family is used.
		if (!IPAddress.TryParse(host, out addr))
		{
			foreach (IPAddress a in Dns.GetHostEntry(host).AddressList)
			{
				if (a.AddressFamily == socket.AddressFamily)
				{
					addr = a;
					break;
				}
			}
		}
		IPEndPoint ipe = new IPEndPoint(addr, port);

		// Here connectCallback is the completion callback, so CONNECT_SUCCESS is raised when the
		// asynchronous attempt completes.
		socket.BeginConnect(ipe, new AsyncCallback(connectCallback), socket);
	}

	void connectCallbackLog(IAsyncResult asyncConnect)
	{
		UnityEngine.Debug.Log("connectCallbackLog");
	}

	
	/// <summary>
	/// Clears the abort flag and the sequence counter before announcing CONNECT_SUCCESS with
	/// socket_type, so the first packet sent afterwards carries sequence 0.
	/// </summary>
	void connectCallback(IAsyncResult asyncConnect)
	{
		is_abort = false;
		
		_serialNumber = 0;

		MsgUtil.callFunc("CONNECT_SUCCESS", socket_type);
	}

	/*
	大包处理细节：
	执行性能约束不能一次性把所有包处理完，需要分帧处理。
	*/
	
	//定时器
	public virtual void onBagTimer()
	{
        // Each tick does one receive and then handles at most bagMax queued packets. For example,
        // with 45 queued and bagMax 30, 30 run now and 15 wait for the next tick. Packets keep
        // arrival order because they are taken from index 0.
        ReceiveSorket();
		int num = 0;
		byte[] ba;

		while (num < bagMax)
		{
			if (bagArray.Count == 0)
				break;

			ba = bagArray[0];
			bagArray.RemoveAt(0);

			num++;
			handler(ba);
		}
	}

	/// <summary>
	/// Decodes one packet and shows alert text for a negative error code. It then calls every
	/// registered Lua handler, and finally the C# listeners unless a Lua entry opted out.
	/// </summary>
	protected void handler(byte[] ba)
	{
		ByteCode bc = decodeSocketByteArray(ba);
		if (bc == null)
		{
			return;
		}

        int id = bc.getTypeId();
        var key = StringCache.getInstance().getNumStr(id);

		int errorCode = bc.getErrorCode();

		// Negative codes are errors, and the config is keyed by the absolute value; for example,
		// -1004 looks up 1004.
		if (errorCode < 0)
		{	
			ErrorCodeConfigData config = ConfigManager.getInstance().getConfig("error") as ErrorCodeConfigData;

			if (config != null)
			{
				errorCode = Math.Abs(errorCode);
 				if (config.configs.ContainsKey(errorCode))
 				{
					String text = null;
					// When no_func_open_tips is 1, codes 1048, 1055 and 1056 show no text.
					if (PlayerData.getInstance().phpData.no_func_open_tips == 1)
					{
						if (errorCode != 1048 && errorCode != 1056 && errorCode != 1055)
						{
							text = config.configs[errorCode];
						}
					}
					else
					{
						text = config.configs[errorCode];
					}

					if (text != null)
					{
						// On Android and iOS the alert text is prefixed with the message id.
						if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android || UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer)
						{
							text = "msgid:" + id + "  info:" + text;
						}
					}

 					if (text != null)
					{
						OperateAlert.show(text);
					}
 				}
				else
				{
					// Codes missing from the config still produce an alert showing the code and
					// the message id.
					OperateAlert.show(LanUtil.StringProfile("error:", errorCode.ToString(), "  msgid:", id.ToString()));
				}
				
				// Either of these codes makes ConnectionManager raise an error alert.
				if (errorCode == 1004 || errorCode == 1008)
				{
					UnityEngine.Debug.LogError("会话异常");
					//发生链接错误了，断掉链接
					ConnectionManager.getInstace().errorAlert(LanUtil.getValue(10003),false);
				}
			}
		}

		var luaMsgList = LuaUtil.getLusMsgOperate(id);

		var current = UnityEngine.Time.realtimeSinceStartup;

		bool disCs = false;
		if (luaMsgList != null)
		{
			// mp is a single static instance reused for every packet. errno holds the absolute
			// code when the error config was found, and the original value otherwise.
			mp.id = id;
			mp.data = bc.getBody();
			mp.errno = errorCode;

			for (int i = 0; i < luaMsgList.Count; i++)
			{
				// disCs is OR-ed across all entries, so one entry with disCs set suppresses the C#
				// dispatch at the end.
				disCs |= luaMsgList[i].disCs;

				if (luaMsgList[i].luaFun== null)
				{
					// An entry without a cached function has it looked up by name on each packet
					// and disposed after the call.
					LuaFunction luaFun = luaMsgList[i].ltable.GetLuaFunction(luaMsgList[i].funName);

					luaFun.Call<LuaTable, MsgPacket>(luaMsgList[i].ltable, mp);

					luaFun.Dispose();
				}
				else
				{
					luaMsgList[i].luaFun.Call<LuaTable, MsgPacket>(luaMsgList[i].ltable, mp);
				}

			}
		}

		if (!disCs)
		{
			// C# listeners are keyed by the message id as a string taken from StringCache.
			MsgUtil.callFunc(key, bc);
		}
	}

	/// <summary>
	/// The first 8 bytes become the header, through the shared head array, and any remaining bytes
	/// become the body. A packet of exactly 8 bytes gets no body. Input must be at least 8 bytes
	/// long for the header copy.
	/// </summary>
	private ByteCode decodeSocketByteArray(byte[] ba)
	{
		if (ba == null ||ba .Length==0)
		{
			return null;
		}

		ByteCode bc = new ByteCode(ba.Length - 8);

		System.Array.Copy(ba,0,head,0,8);

		bc.setHead(head);

		if (ba.Length > 8)
		{
			byte[] ba2 = new byte[ba.Length - 8];
			System.Array.Copy(ba, 8, ba2, 0, ba.Length - 8);

			bc.setBody(ba2);
		}

		return bc;
	}

	/// <summary>
	/// A missing socket reports LanUtil text 10001, and a disconnected socket reports 10003.
	/// </summary>
	private void ReceiveSorket()
	{
		if (socket == null)
		{
			closeConnection(LanUtil.getValue(10001));
			return;
		}

		if (!socket.Connected)
		{
			closeConnection(LanUtil.getValue(10003));
			return;
		}

		try
		{
			// The Available check ensures the blocking Receive is called only when data is
			// pending.
			if (!socket.Connected || socket.Available <= 0)
			{
				return;
			}

			int length = socket.Receive(bytes, 4096, SocketFlags.None);

			// A zero-length read closes the socket without reporting anything.
			if (length <= 0)
			{
				socket.Close();
				return;
			}

			// Copies only the bytes just read, because the shared bytes array still holds data
			// from earlier reads past that point.
			byte[] receive_data = new byte[length];
			System.Array.Copy(bytes, 0, receive_data, 0, length);

			buffer.pushByteArray(receive_data);

			// split returns the complete packets buffered so far; a null result adds nothing to
			// the queue.
			List<byte[]> split_list = buffer.split();
			if (split_list == null)
			{
				return;
			}

			bagArray.AddRange(split_list);
		}
		catch (SocketException)
		{
			closeConnection(LanUtil.getValue(10001));
		}
		catch (ArgumentNullException)
		{
			closeConnection(LanUtil.getValue(10001));
		}
		catch (ObjectDisposedException)
		{
			closeConnection(LanUtil.getValue(10001));
		}
		catch (System.Security.SecurityException)
		{
			closeConnection(LanUtil.getValue(10001));
		}
	}

	/// <summary>
	/// Requires a connected socket; otherwise closeConnection reports 10001 and nothing is sent.
	/// </summary>
	public void sendMsg<T>(T msg)
	{
		if (socket == null || !socket.Connected)
		{
			closeConnection(LanUtil.getValue(10001));
			return;
		}
		
		MsgByteStruct ms = toSocketByteArrayMsg<T>(msg, serialNumber());
		
		SendToSocket(ms.bytes);
	}
	
	/// <summary>
	/// Frames a ready-made body with the 16-byte header and an error field of 0. A 20-byte body
	/// gives a length field of 32 and a 36-byte packet. Integers use BitConverter's machine byte
	/// order.
	/// </summary>
	public void sendBytes(int msg, byte[] body)
	{
		byte[] retByte = new byte[16 + body.Length];

		System.Array.Copy(BitConverter.GetBytes(body.Length + 12), 0, retByte, 0, 4);
		System.Array.Copy(BitConverter.GetBytes(serialNumber()), 0, retByte, 4, 4);
		System.Array.Copy(BitConverter.GetBytes(msg), 0, retByte, 8, 4);
		System.Array.Copy(BitConverter.GetBytes(0), 0, retByte, 12, 4);
		System.Array.Copy(body, 0, retByte, 16, body.Length);
		SendToSocket(retByte);
	}

	private void SendToSocket(byte[] msg_byte)
	{
		if (socket == null || msg_byte == null)
		{
			return;
		}
		// When all three player data conditions hold, the framed packet is AES encrypted (ECB,
		// PKCS7) and wrapped in a new 4-byte prefix that counts only the ciphertext. A 16-byte
		// packet pads to 32 bytes and is sent as 36.
		if (PlayerData.getInstance().phpData.bTishenServer && PlayerData.getInstance().phpData.bPhpDataInit && !(System.String.IsNullOrEmpty(PlayerData.getInstance().phpData.tishenServerAesPw)))
		{
			msg_byte = AESClass.AesEncrypt(msg_byte, PlayerData.getInstance().phpData.tishenServerAesPw, System.Security.Cryptography.CipherMode.ECB, System.Security.Cryptography.PaddingMode.PKCS7);

			byte[] retByte = new byte[4 + msg_byte.Length];
			System.Array.Copy(BitConverter.GetBytes(msg_byte.Length), 0, retByte, 0, 4);
			System.Array.Copy(msg_byte, 0, retByte, 4, msg_byte.Length);

			msg_byte = retByte;
		}


		try
		{
			// Send is synchronous, and each caught exception reports text 10003.
			socket.Send(msg_byte, 0, msg_byte.Length, SocketFlags.None);
		}
		catch (SocketException)
		{
			UnityEngine.Debug.LogError("SocketException");
			closeConnection(LanUtil.getValue(10003));
		}
		catch (ArgumentNullException)
		{
			UnityEngine.Debug.LogError("ArgumentNullException");
			closeConnection(LanUtil.getValue(10003));
		}
		catch (ArgumentOutOfRangeException)
		{
			UnityEngine.Debug.LogError("ArgumentOutOfRangeException");
			closeConnection(LanUtil.getValue(10003));
		}
		catch (ObjectDisposedException)
		{
			UnityEngine.Debug.LogError("ObjectDisposedException");
			closeConnection(LanUtil.getValue(10003));
		}
	}

	/// <summary>
	/// BaseCmd messages are header only, so the length field is 12 (sequence, id and error code).
	/// The shared bytes_16 array is rewritten on every such call, so its contents last only until
	/// the next BaseCmd is framed.
	/// </summary>
	protected MsgByteStruct toSocketByteArrayMsg<T>(T msg, int seq)
	{
		if (msg is BaseCmd)
		{
			MsgByteStruct mbs = new MsgByteStruct();

			byte[] ret_byte = bytes_16;

			System.Array.Copy(BitConverter.GetBytes(12), 0, ret_byte, 0, 4);
			System.Array.Copy(BitConverter.GetBytes(seq), 0, ret_byte, 4, 4);

			int type_id = (((msg as BaseCmd) as ICmd).getTypeId());
			mbs.msgId = type_id;

			System.Array.Copy(BitConverter.GetBytes(type_id), 0, ret_byte, 8, 4);
			System.Array.Copy(BitConverter.GetBytes(0), 0, ret_byte, 12, 4);

			mbs.bytes = ret_byte;

			return mbs;
		}
		else
		{

			byte[] protoByte;
			try
			{

				MsgByteStruct mbs = new MsgByteStruct();
				
				protoByte = ProtobufNet.Serialize(msg as ProtoMessage);
                while (protoByte == null)
                     protoByte = ProtobufNet.Serialize(msg as ProtoMessage);

				byte[] ret_byte = new byte[16 + protoByte.Length];
				System.Array.Copy(BitConverter.GetBytes(protoByte.Length + 12), 0, ret_byte, 0, 4);


				System.Array.Copy(BitConverter.GetBytes(seq), 0, ret_byte, 4, 4);

				// The message id is parsed as an integer from msg.ToString(), taking everything
				// after its first 11 characters.
				int type_id = int.Parse(msg.ToString().Substring(11, msg.ToString().Length - 11));
				System.Array.Copy(BitConverter.GetBytes(type_id), 0, ret_byte, 8, 4);

				System.Array.Copy(BitConverter.GetBytes(0), 0, ret_byte, 12, 4);
				System.Array.Copy(protoByte, 0, ret_byte, 16, protoByte.Length);

				mbs.bytes = ret_byte;
				mbs.msgId = (int)(type_id);

				return mbs;
			}
			catch (Exception)
			{
				// Any failure while framing reports text 10003, and the method then returns null.
				closeConnection(LanUtil.getValue(10003));
			}
		}
		return null;
	}
	
	/// <summary>
	/// Only MAIN_SOCKET and VALIDATION_SOCKET react here; CHAT_SOCKET and KUAFU_SOCKET errors
	/// produce nothing. The main-socket alert always uses text 10003 and ignores str.
	/// </summary>
	private void closeConnection(String str)
	{
		//主链接出错
		if (socket_type == MAIN_SOCKET)
		{
			ConnectionManager.getInstace().errorAlert(LanUtil.getValue(10003),true);
		}
		else if (socket_type == VALIDATION_SOCKET)
		{
			OperateAlert.show(str);
			MsgUtil.callFunc("WIN_SHOW_HIDE", WinParam.getWinParam("Lua_ActivityIndicatorWindow", 2));
		}
	}

	private void sendCallback(IAsyncResult asyncSend)
	{
	}


	/// <summary>
	/// Post-increment returns the current value and then advances it, so each call uses up one
	/// sequence number.
	/// </summary>
	protected int serialNumber()
	{
		return _serialNumber++;
	}

	public bool isConnect()
	{
		if (socket != null && socket.Connected)
		{
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Clears buffered bytes, shuts down the socket and drops it, so a later connect creates a new
	/// socket. A SocketException during shutdown is ignored, so the socket is still set to null.
	/// </summary>
	public virtual void close()
	{
		buffer.clear();
		
		try
		{
			if (socket != null && socket.Connected)
			{
				socket.Shutdown(SocketShutdown.Both);
				
				if (socket.Connected)
				{
					socket.Close();
				}
			}
		}
		catch (SocketException)
		{
			;
		}
		
		socket = null;
	}

    /// <summary>
    /// 将十进制的字符串转换为十六进制字符串
    /// </summary>
    private string FromDecimalToHexa(string strTen)
    {
        // Turns one decimal part into at least two hex digits; for example, "10" becomes "a" and
        // is padded to "0a".
        string hex = System.Convert.ToString(System.Convert.ToInt32(strTen), 16);  // 10 to 16  
        if (hex.Length <= 1)
        {
            hex = "0" + hex;
        }
        return hex;
    }

    /// <summary>
    /// 将ip4地址转成ip6
    /// </summary>
    /// <param name="ipv4"></param>
    /// <returns></returns>
    private string FromIPv4ToIPv6(string ipv4)
    {
        if (ipv4.Contains(":"))
        {
            return ipv4;
        }

        string[] ips = ipv4.Split('.');
        if (!isNumber(ips))
        {
            isIP = false;
            return ipv4;
        }
        return string.Format("64:ff9b::{0}{1}:{2}{3}", new string[] { FromDecimalToHexa(ips[0]), FromDecimalToHexa(ips[1]), FromDecimalToHexa(ips[2]), FromDecimalToHexa(ips[3]) });
    }

    /// <summary>
    /// Returns false as soon as a part matches the letter class [a-zA-X]; parts made of digits or
    /// other characters pass.
    /// </summary>
    bool isNumber(string[] ips)
    {
        for (int i=0;i<ips.Length;i++)
        {
            if (System.Text.RegularExpressions.Regex.Matches(ips[i], @"[a-zA-X]").Count != 0)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// 格式化ipv6
    /// </summary>
    /// <param name="ipv6"></param>
    /// <returns></returns>
    private string FormatIpv6(string ipv6)
    {
        string[] ip = ipv6.Split(new string[] { "::" }, StringSplitOptions.None);
        return "64:ff9b::" + ip[1];
    }
}

/// <summary>
/// Holds a framed packet's bytes and its message id, as produced by toSocketByteArrayMsg.
/// </summary>
public class MsgByteStruct
{
	public byte[] bytes;

	public int msgId;
}

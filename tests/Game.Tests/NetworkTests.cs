/*
 * Tests the client networking against a local TcpListener. ConnectionManager connects and sends
 * protobuf messages framed with a length prefix. Incoming bytes are pumped by onBagTimer and
 * dispatched through MsgUtil as a ByteCode, with the type id as the event name, only once a frame
 * is whole. Further tests send chat messages from Lua to a test chat server and check that
 * ByteArrayBuffer cuts whole packets out of a byte stream.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Proto;
using Xunit;

public class NetworkTests
{
    /// <summary>
    /// Stream.Read may return fewer bytes than asked for, so the loop keeps reading until n bytes
    /// have arrived; a return of 0 means the other end closed, which fails the test.
    /// </summary>
    private static byte[] ReadFull(Stream s, int n)
    {
        byte[] b = new byte[n];
        for (int got = 0; got < n; )
        {
            int r = s.Read(b, got, n - got);
            Assert.True(r > 0, "server side closed");
            got += r;
        }
        return b;
    }

    // Runs the frame work (GameEnter.Update calls ConnectionManager.onBagTimer) until done() or the frames run out.
    private static void Pump(Func<bool> done, int frames = 500)
    {
        // Calls onBagTimer up to frames times, sleeping 10 ms after each call, and stops early as
        // soon as done() is true; the default of 500 gives at least about 5 s.
        for (int i = 0; i < frames && !done(); i++)
        {
            ConnectionManager.getInstace().onBagTimer();
            Thread.Sleep(10);
        }
    }

    [Fact]
    public void SendsProtobufAndDispatchesServerPacketsEvenWhenSplit() => GameCopy.Run(RoundTrip);

    static void RoundTrip()
    {
        // Port 0 lets the system choose a free port, which is then read back from LocalEndpoint.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        object connected = null;
        ByteCode received = null;
        MsgUtil.addEventListener("CONNECT_SUCCESS", o => connected = o);
        // Server packets are dispatched under their type id written as a decimal string, with a
        // ByteCode as the argument.
        MsgUtil.addEventListener("80400104", o => received = (ByteCode)o);
        ConnectionManager.getInstace().connectionSocket(ConnType.GAME, "127.0.0.1", port, true, true);
        using TcpClient server = listener.AcceptTcpClient();
        NetworkStream stream = server.GetStream();
        // Once the server has accepted, the GAME connection reports itself open and
        // CONNECT_SUCCESS has carried ConnType.GAME.
        Assert.True(ConnectionManager.getInstace().isConnection(ConnType.GAME));
        Assert.Equal(ConnType.GAME, connected);

        // Client to server: the id comes from the class name, the fields through protobuf.
        Proto10400111 msg = new Proto10400111();
        msg.scene_id = 10102;
        msg.pixel_x = -35;
        msg.type = 1;
        ConnectionManager.getInstace().getConnection(ConnType.GAME).sendMsg(msg);
        // The four-byte prefix counts the bytes after it: 12 header bytes (type id at offset 4,
        // error code at offset 8) and then the protobuf body, so the body is len - 12 bytes long.
        int len = BitConverter.ToInt32(ReadFull(stream, 4), 0);
        byte[] rest = ReadFull(stream, len);
        Assert.Equal(10400111, BitConverter.ToInt32(rest, 4));
        Assert.Equal(0, BitConverter.ToInt32(rest, 8));
        byte[] body = new byte[len - 12];
        Array.Copy(rest, 12, body, 0, body.Length);
        Proto10400111 got = (Proto10400111)ProtobufNet.unSerialize(body, typeof(Proto10400111));
        Assert.Equal(10102, got.scene_id);
        Assert.Equal(-35, got.pixel_x);
        Assert.Equal(1, got.type);

        // Server to client, split across two reads: nothing is dispatched until it is whole.
        Proto80400104 leave = new Proto80400104();
        leave.mover_id = 1234567890123;
        byte[] frame = GameCopy.Frame(80400104, ProtobufNet.Serialize(leave));
        // Only the first 7 bytes are written, less than a whole frame, so 30 pumps (about 300 ms)
        // must dispatch nothing.
        stream.Write(frame, 0, 7);
        stream.Flush();
        Pump(() => received != null, 30);
        Assert.Null(received);
        stream.Write(frame, 7, frame.Length - 7);
        // The rest of the frame completes the packet in the client's buffer, and it is then
        // dispatched once.
        Pump(() => received != null);
        Assert.NotNull(received);
        Assert.Equal(80400104, received.getTypeId());
        Assert.Equal(0, received.getErrorCode());
        // 1234567890123 does not fit in 32 bits, so the round trip also checks that a 64-bit field
        // survives.
        Proto80400104 back = (Proto80400104)MsgUtil.unSerialize(received.getBody(), typeof(Proto80400104));
        Assert.Equal(1234567890123, back.mover_id);
    }

    [Fact]
    public void ChatFromLuaReachesTheChatServer() => GameCopy.Run(ChatSends);

    static void ChatSends()
    {
        string path = Path.Combine(GameCopy.Dir, "voice");
        // The voice file is written into GameCopy.Dir, and its path is passed to Lua inside a
        // long-bracket string.
        File.WriteAllBytes(path, new byte[] { 7, 8, 9 });
        using GameCopy.Server chat = new GameCopy.Server(port => ConnectionManager.getInstace().connectionSocket(Connection.CHAT_SOCKET, "127.0.0.1", port, false, true));
        // The three sends are made in one Lua chunk; the server reads them back in the same order
        // through Next.
        GameCopy.Lua("ChatUtil.sendWordMsg(8, 'hello') ChatUtil.sendPrivateMsg('Bob', 'hi') ChatUtil.sendVoiceMsg(3, [[" + path + "]], 4)");
        // The tab of every channel sends on the world channel; a private line goes to the role named.
        Proto10200003 word = chat.Next<Proto10200003>(10200003), said = chat.Next<Proto10200003>(10200003), voice = chat.Next<Proto10200003>(10200003);
        Assert.Equal((1, "hello", null, 0), (word.channel, word.content, word.target_name, word.type));
        Assert.Equal((6, "hi", "Bob"), (said.channel, said.content, said.target_name));
        // The voice: the file's bytes as ChatProxy reads a voice message (type 1, then the bytes).
        Assert.Equal((3, 1, 4), (voice.channel, voice.type, voice.voice_len));
        // The voice field is 11 bytes: a four-byte 1, a four-byte 3 and then the file's three
        // bytes 7, 8, 9.
        Assert.Equal(new byte[] { 1, 0, 0, 0, 3, 0, 0, 0, 7, 8, 9 }, voice.voice);
    }

    [Fact]
    public void BufferCutsWholePacketsAndKeepsTheRest()
    {
        // Frame a carries type 1 and body { 9 }; frame b carries type 2, an empty body and error
        // code -3.
        byte[] a = GameCopy.Frame(1, new byte[] { 9 });
        byte[] b = GameCopy.Frame(2, new byte[0], -3);
        // joined is a, then b, then the first 5 bytes of a, so it ends with an incomplete packet.
        byte[] joined = new byte[a.Length + b.Length + 5];
        a.CopyTo(joined, 0);
        b.CopyTo(joined, a.Length);
        Array.Copy(a, 0, joined, a.Length + b.Length, 5);
        ByteArrayBuffer buffer = new ByteArrayBuffer();
        buffer.pushByteArray(joined);
        var list = buffer.split();
        Assert.Equal(2, list.Count);
        // split returns each packet without its length prefix: type id, error code and then body,
        // so a comes back as 9 bytes.
        Assert.Equal(new byte[] { 1, 0, 0, 0, 0, 0, 0, 0, 9 }, list[0]);
        Assert.Equal(-3, BitConverter.ToInt32(list[1], 4));
        // The 5 leftover bytes are kept, and split returns null rather than an empty list while no
        // whole packet is buffered.
        Assert.Null(buffer.split());
        buffer.pushByteArray(a[5..]);
        // Pushing the rest of a completes the kept bytes into exactly one packet.
        Assert.Single(buffer.split());
    }
}

// Stand-in for the game's server: listens on 127.0.0.1 at the given port, logs every packet a
// client sends (id and fields), and sends each client the packets listed in a file, framed as
// Connection frames them: int32 len (bytes after itself) + int32 serial + int32 id + int32 error
// code + protobuf body, little-endian.
//
// Usage: GameServer <port> [packet file]
// Packet file, one packet a line (blank lines and lines starting with # are skipped):
//   <id> <error code> [<JSON object of the fields of Proto.Proto<id>> | hex:<body bytes>]
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;

public static class Program
{
    private static readonly JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true, Converters = { new BytesAsLength() } };

    public static int Main(string[] args)
    {
        if (args.Length < 1 || !int.TryParse(args[0], out int port))
        {
            Console.Error.WriteLine("usage: GameServer <port> [packet file]");
            return 2;
        }
        List<byte[]> packets = args.Length > 1 ? ReadPackets(args[1]) : new List<byte[]>();
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("listening on 127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + ", " + packets.Count + " packets to send");
        for (int n = 1; ; n++)
        {
            TcpClient client = listener.AcceptTcpClient();
            int id = n;
            Task.Run(() => Serve(client, id, packets));
        }
    }

    private static void Serve(TcpClient client, int n, List<byte[]> packets)
    {
        Console.WriteLine("[" + n + "] client connected");
        using (client)
        {
            NetworkStream stream = client.GetStream();
            try
            {
                foreach (byte[] packet in packets)
                {
                    stream.Write(packet, 0, packet.Length);
                    Console.WriteLine("[" + n + "] sent id=" + BitConverter.ToInt32(packet, 8) + " err=" + BitConverter.ToInt32(packet, 12) + " body=" + (packet.Length - 16) + " bytes");
                }
                byte[] lenBytes = new byte[4];
                while (stream.ReadAtLeast(lenBytes, 4, false) == 4)
                {
                    int len = BitConverter.ToInt32(lenBytes, 0);
                    byte[] rest = new byte[len];
                    if (len < 12 || stream.ReadAtLeast(rest, len, false) < len)
                    {
                        Console.WriteLine("[" + n + "] bad frame, length " + len);
                        break;
                    }
                    int msgId = BitConverter.ToInt32(rest, 4);
                    Console.WriteLine("[" + n + "] recv id=" + msgId + " seq=" + BitConverter.ToInt32(rest, 0) + " err=" + BitConverter.ToInt32(rest, 8) + " " + Describe(msgId, rest[12..]));
                }
            }
            catch (IOException) { }
        }
        Console.WriteLine("[" + n + "] client closed");
    }

    private static Type MessageType(int id)
    {
        return typeof(Proto.ProtoMessage).Assembly.GetType("Proto.Proto" + id);
    }

    /// <summary>Fields as JSON when the id has a Proto type, else the body in hex.</summary>
    private static string Describe(int id, byte[] body)
    {
        Type type = MessageType(id);
        if (type == null)
        {
            return "hex:" + Convert.ToHexString(body);
        }
        object msg = Proto.ProtoFactory.Instance().Deserialize(new MemoryStream(body), null, type);
        return JsonSerializer.Serialize(msg, type, json);
    }

    /// <summary>A bytes field is logged as its length; in a packet file it is base64.</summary>
    private sealed class BytesAsLength : JsonConverter<byte[]>
    {
        public override byte[] Read(ref Utf8JsonReader reader, Type type, JsonSerializerOptions options) => reader.GetBytesFromBase64();

        public override void Write(Utf8JsonWriter writer, byte[] value, JsonSerializerOptions options) => writer.WriteStringValue(value.Length + " bytes");
    }

    private static List<byte[]> ReadPackets(string file)
    {
        List<byte[]> list = new List<byte[]>();
        int seq = 0;
        foreach (string raw in File.ReadAllLines(file))
        {
            string line = raw.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            string[] parts = line.Split((char[])null, 3, StringSplitOptions.RemoveEmptyEntries);
            int id = int.Parse(parts[0]);
            int err = parts.Length > 1 ? int.Parse(parts[1]) : 0;
            string payload = parts.Length > 2 ? parts[2].Trim() : "";
            byte[] body;
            if (payload.StartsWith("hex:"))
            {
                body = Convert.FromHexString(payload.Substring(4));
            }
            else if (payload.Length == 0)
            {
                body = new byte[0];
            }
            else
            {
                Type type = MessageType(id) ?? throw new InvalidDataException("no type Proto.Proto" + id + " for JSON fields: " + line);
                MemoryStream ms = new MemoryStream();
                Proto.ProtoFactory.Instance().Serialize(ms, JsonSerializer.Deserialize(payload, type, json));
                body = ms.ToArray();
            }
            byte[] packet = new byte[16 + body.Length];
            BitConverter.GetBytes(12 + body.Length).CopyTo(packet, 0);
            BitConverter.GetBytes(seq++).CopyTo(packet, 4);
            BitConverter.GetBytes(id).CopyTo(packet, 8);
            BitConverter.GetBytes(err).CopyTo(packet, 12);
            body.CopyTo(packet, 16);
            list.Add(packet);
        }
        return list;
    }
}

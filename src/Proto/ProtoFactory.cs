using System;
using System.IO;
using ProtoBuf.Meta;

namespace Proto
{
    /// <summary>
    /// The serializer of the protocol messages, on protobuf-net's runtime model.
    /// </summary>
    public class ProtoFactory
    {
        private static ProtoFactory _instance;
        private readonly TypeModel model = RuntimeTypeModel.Default;

        public static ProtoFactory Instance()
        {
            if (_instance == null)
            {
                _instance = new ProtoFactory();
            }
            return _instance;
        }

        public void Serialize(Stream dest, object value)
        {
            model.Serialize(dest, value);
        }

        /// <summary>
        /// Reads a message of the given type from the stream, merging into value when it is given.
        /// </summary>
        public object Deserialize(Stream source, object value, Type type)
        {
            return model.Deserialize(source, value, type);
        }
    }
}

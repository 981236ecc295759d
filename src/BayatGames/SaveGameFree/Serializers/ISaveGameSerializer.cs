using System.IO;

namespace BayatGames.SaveGameFree.Serializers
{
    /// <summary>
    /// Custom serializer for serializing and deserializing SaveGame object contents.
    /// </summary>
    public interface ISaveGameSerializer
    {

        /// <summary>
        /// The serialization logic which converts an object instance to a binary instance.
        /// </summary>
        /// <param name="obj">The object to convert into a byte array.</param>
        /// <param name="stream">Stream for converting to this stream.</param>
        /// <param name="encoding">The encoding scheme to use.</param>
        /// <typeparam name="T">The object type.</typeparam>
        void Serialize<T>( T obj, Stream stream, System.Text.Encoding encoding );

        /// <summary>
        /// The deserialization logic which converts a byte array to an object instance.
        /// </summary>
        /// <param name="stream">Stream for reading from this stream.</param>
        /// <param name="encoding">The encoding scheme to use.</param>
        /// <typeparam name="T">The object type.</typeparam>
        T Deserialize<T>( Stream stream, System.Text.Encoding encoding );

    }

}

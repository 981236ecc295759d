// Stand-in for SaveGame Free's SaveGame and its JSON serializer: JSON files under Application.persistentDataPath.
using System.IO;
using System.Text;
using BayatGames.SaveGameFree.Serializers;
using Newtonsoft.Json;
using UnityEngine;

namespace BayatGames.SaveGameFree
{
    public static class SaveGame
    {
        private static readonly ISaveGameSerializer serializer = new SaveGameJsonSerializer();

        /// <summary>
        /// Neither Save nor Load rejects a null or empty identifier here, whereas SaveGame Free
        /// throws ArgumentNullException for one.
        /// </summary>
        public static void Save<T>(string identifier, T obj)
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            using (FileStream stream = File.Create(GetFilePath(identifier)))
            {
                serializer.Serialize(obj, stream, Encoding.UTF8);
            }
        }

        public static T Load<T>(string identifier)
        {
            string filePath = GetFilePath(identifier);
            if (!File.Exists(filePath))
            {
                return default(T);
            }
            using (FileStream stream = File.OpenRead(filePath))
            {
                return serializer.Deserialize<T>(stream, Encoding.UTF8);
            }
        }

        private static string GetFilePath(string identifier)
        {
            return Path.Combine(Application.persistentDataPath, identifier);
        }
    }
}

namespace BayatGames.SaveGameFree.Serializers
{
    public class SaveGameJsonSerializer : ISaveGameSerializer
    {
        public void Serialize<T>(T obj, Stream stream, Encoding encoding)
        {
            using (StreamWriter writer = new StreamWriter(stream, encoding, 1024, true))
            {
                JsonSerializer.CreateDefault().Serialize(writer, obj);
            }
        }

        public T Deserialize<T>(Stream stream, Encoding encoding)
        {
            using (StreamReader reader = new StreamReader(stream, encoding, false, 1024, true))
            using (JsonTextReader jsonReader = new JsonTextReader(reader))
            {
                return JsonSerializer.CreateDefault().Deserialize<T>(jsonReader);
            }
        }
    }
}

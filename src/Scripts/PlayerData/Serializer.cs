/*
 * Writes any object to a file as indented JSON through Unity's JsonUtility and reads a file back
 * into the requested type. Writing replaces the whole file, and file or parse exceptions pass to
 * the caller.
 */
using System;
using System.IO;
using UnityEngine;

namespace GlobalData
{
    public class Serializer
    {
        public static void Serialize(object o, string fileName)
        {
            string json = SerializeToJson(o);
            File.WriteAllText(fileName, json);
        }

        public static object Deserialize(string fileName, Type type)
        {
            string json = File.ReadAllText(fileName);
            return DeserializeFromJson(json, type);
        }

        private static string SerializeToJson(object o)
        {
            return JsonUtility.ToJson(o, true);
        }

        private static object DeserializeFromJson(string jsonContent, Type type)
        {
            return JsonUtility.FromJson(jsonContent, type);
        }
    }
}

using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

namespace PlayerPrefsS
{
    /// <summary>
    /// Stores an object graph in PlayerPrefs as a base64 string of its binary serialization, so
    /// shared references stay shared after loading.
    /// </summary>
    public static class PlayerPrefsSerializer
    {
        public static void SavePrefData<T>(string key, T data)
        {
            using (var stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, data);
                PlayerPrefs.SetString(key, Convert.ToBase64String(stream.ToArray()));
            }
        }

        /// <summary>
        /// Returns default (null for classes) when nothing is saved under the key.
        /// </summary>
        public static T LoadPrefData<T>(string key)
        {
            if (!PlayerPrefs.HasKey(key))
                return default(T);
            using (var stream = new MemoryStream(Convert.FromBase64String(PlayerPrefs.GetString(key))))
            {
                return (T)new BinaryFormatter().Deserialize(stream);
            }
        }
    }
}

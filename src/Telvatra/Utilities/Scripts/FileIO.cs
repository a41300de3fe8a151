/*
 * Reads and writes the whole save text as one file in the app's persistent data folder, replacing
 * it on each write.
 */
using System.IO;
using UnityEngine;

namespace Telvatra.Utilities.Scripts
{
    /// <summary>
    /// The one save file, under Application.persistentDataPath.
    /// </summary>
    public static class FileIO
    {
        private const string FileName = "SaveData.json";

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, FileName); }
        }

        public static bool FileExists()
        {
            return File.Exists(FilePath);
        }

        public static string ReadData()
        {
            return File.ReadAllText(FilePath);
        }

        public static void WriteData(string data)
        {
            // Makes sure the folder exists before the write; this does nothing when it already
            // exists.
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, data);
        }
    }
}

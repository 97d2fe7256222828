// Stands in for UnifiedIO (cross-platform file access): Directory and File calls on System.IO, under Application.persistentDataPath.
using System.IO;
using UnityEngine;

namespace UnifiedIO
{
    public static class Directory
    {
        public static bool Exists(string path) { return System.IO.Directory.Exists(File.FullPath(path)); }
        public static void Create(string path) { System.IO.Directory.CreateDirectory(File.FullPath(path)); }
        public static void Delete(string path)
        {
            string full = File.FullPath(path);
            if (System.IO.Directory.Exists(full)) System.IO.Directory.Delete(full, true);
        }
    }

    public static class File
    {
        internal static string FullPath(string path) { return Path.Combine(Application.persistentDataPath, path); }

        public static bool Exists(string path) { return System.IO.File.Exists(FullPath(path)); }
        public static void CreateEmpty(string path) { System.IO.File.WriteAllBytes(FullPath(path), new byte[0]); }
        public static Stream GetReadStream(string path) { return new FileStream(FullPath(path), FileMode.Open, FileAccess.Read); }
        public static Stream GetWriteStream(string path) { return new FileStream(FullPath(path), FileMode.Create, FileAccess.Write); }
    }
}

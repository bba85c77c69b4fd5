using System;
using System.IO;

namespace eLibrary
{
    /// <summary>
    /// The program's folders, under the user's application-data folder. Each is created when
    /// missing, since SerializedDataTable.flush fails silently without its folder.
    /// </summary>
    static class AppConfig
    {
        public static string DataDirectory
        {
            get { return Folder("data"); }
        }

        public static string CacheDirectory
        {
            get { return Folder("cache"); }
        }

        private static string Folder(string name)
        {
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "eLibrary", name);
            Directory.CreateDirectory(path);
            return path;
        }
    }
}

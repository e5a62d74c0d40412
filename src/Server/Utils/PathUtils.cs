using System;
using System.IO;
using UnityEngine;

namespace Server.Utils
{
    /// <summary>
    /// Where the game's files are.
    /// </summary>
    public static class PathUtils
    {
        public static string GetPersistentPath(string file)
        {
            return Path.Combine(Application.persistentDataPath, file);
        }

        public static string GetWWWPath(string path)
        {
            return new Uri(path).AbsoluteUri;
        }

        /// <summary>
        /// The address of a resource bundle: the Resources folder beside the program.
        /// </summary>
        public static string WebPath(string path)
        {
            return GetWWWPath(Path.Combine(Resources.Root, path));
        }
    }
}

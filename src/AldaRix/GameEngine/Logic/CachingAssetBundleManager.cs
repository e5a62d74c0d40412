using System.Collections.Generic;
using UnityEngine;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// The loaded asset bundles by address, each with the count of its users; a bundle nobody uses is unloaded.
    /// </summary>
    public static class CachingAssetBundleManager
    {
        private class Entry
        {
            public AssetBundle Bundle;
            public int Users;
        }

        private static Dictionary<string, Entry> bundles = new Dictionary<string, Entry>();

        /// <summary>
        /// The bundle already loaded from url, counted as one more user; null when it is not loaded.
        /// </summary>
        public static AssetBundle LockAssetBundle(string url)
        {
            Entry entry;
            if (!bundles.TryGetValue(url, out entry))
            {
                return null;
            }
            entry.Users++;
            return entry.Bundle;
        }

        /// <summary>
        /// Keeps the bundle of a finished download, with its first user.
        /// </summary>
        public static AssetBundle AddAssetBundle(string url, WWW download)
        {
            Entry entry = new Entry { Bundle = download.assetBundle, Users = 1 };
            bundles[url] = entry;
            return entry.Bundle;
        }

        /// <summary>
        /// One user less; with none left the bundle is unloaded, unless isCache keeps it.
        /// </summary>
        public static void ReleaseAssetBundle(string url, bool isCache = false)
        {
            Entry entry;
            if (!bundles.TryGetValue(url, out entry) || --entry.Users > 0 || isCache)
            {
                return;
            }
            bundles.Remove(url);
            entry.Bundle.Unload(false);
        }
    }
}

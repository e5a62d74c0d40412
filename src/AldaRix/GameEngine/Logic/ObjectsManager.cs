/*
 * Keeps one shared list of scene objects: Add skips an object already listed, Remove drops it, and
 * FindSprite returns the first whose Name matches.
 */
using System.Collections.Generic;
using AldaRix.GameEngine.Interface;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// The objects of the scene (sprites, decorations, goods packs), found by name.
    /// </summary>
    public static class ObjectsManager
    {
        private static readonly List<IObject> objects = new List<IObject>();

        /// <summary>
        /// Returns the list itself, not a copy, so a caller's changes alter the registry.
        /// </summary>
        public static List<IObject> GetObjectsList()
        {
            return objects;
        }

        public static void Add(IObject obj)
        {
            if (!objects.Contains(obj))
            {
                objects.Add(obj);
            }
        }

        public static void Remove(IObject obj)
        {
            objects.Remove(obj);
        }

        public static IObject FindSprite(string name)
        {
            // Gives null when no name matches; with duplicate names, the earliest added wins.
            return objects.Find(obj => obj.Name == name);
        }
    }
}

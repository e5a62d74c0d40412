using UnityEngine;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// Makes scene objects from loaded assets.
    /// </summary>
    public static class SpawnManager
    {
        public static Object Instantiate(Object original)
        {
            return Object.Instantiate(original);
        }
    }
}

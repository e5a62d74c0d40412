namespace AldaRix.GameEngine.U3D
{
    /// <summary>
    /// Asset names from bundle paths.
    /// </summary>
    public static class PathUtils
    {
        /// <summary>
        /// The file name without its extension: "Armor_1.unity3d" gives "Armor_1".
        /// </summary>
        public static string GetAssetName(string fileName)
        {
            int dot = fileName.LastIndexOf('.');
            return dot < 0 ? fileName : fileName.Substring(0, dot);
        }
    }
}

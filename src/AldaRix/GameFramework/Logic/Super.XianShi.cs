using AldaRix.GameEngine.SilverLight;

namespace AldaRix.GameFramework.Logic
{
    public static partial class Super
    {
        /// <summary>
        /// Puts the text into the block.
        /// </summary>
        public static void FormatTextBlockEx2(GTextBlockEx block, string text)
        {
            block.text = text;
        }
    }
}

namespace AldaRix.GameFramework.Story
{
    /// <summary>
    /// Plays the story: whether one is playing now, and whether the last one has ended.
    /// </summary>
    public class StoryController
    {
        public static bool IsPlayStorying;
        public static bool IsPlayStoryEnd = true;
    }
}

/*
 * Plays background music through one AudioSource added in Awake, so PlayAudio and StopPlay work
 * only after Awake; PlayingPath keeps the last path played until StopPlay clears it.
 */
using UnityEngine;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// Plays the background music, one clip at a time.
    /// </summary>
    public class BackgroundAudio : MonoBehaviour
    {
        private AudioSource source;

        void Awake()
        {
            source = gameObject.AddComponent<AudioSource>();
        }

        public string PlayingPath { get; private set; }

        public void PlayAudio(string path, bool loop, bool restart)
        {
            // A request for the path still playing is skipped unless restart is true; a stopped or
            // finished clip is loaded again.
            if (PlayingPath == path && source.isPlaying && !restart)
            {
                return;
            }
            source.clip = Resources.Load<AudioClip>(path);
            source.loop = loop;
            source.Play();
            PlayingPath = path;
        }

        public void StopPlay()
        {
            source.Stop();
            PlayingPath = null;
        }
    }
}

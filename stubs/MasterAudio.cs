// Stand-in for the Master Audio asset (DarkTonic.MasterAudio): there is no output device, so it
// keeps the names of the sounds and playlists played, in order, for a run or a test to read.
using System.Collections.Generic;

namespace DarkTonic.MasterAudio
{
    public class MasterAudio
    {
        public static readonly List<string> played = new List<string>();
        public static string playlist;

        public static void PlaySound(string sound) => played.Add(sound);
        public static void PlaySoundAndForget(string sound) => played.Add(sound);
        public static void StartPlaylist(string name) => playlist = name;
    }
}

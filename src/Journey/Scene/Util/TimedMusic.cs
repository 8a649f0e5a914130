/*
 * Plays one music file only inside a time window. Update adds up the elapsed seconds and starts
 * playback once the total enters [start, end]. After that, each update past the end stops the
 * player, while Stop resets the started state.
 */
using System;
using System.IO;
using System.Windows.Media;

namespace Journey.Scene.Util
{
    /// <summary>
    /// Class for a single song, which can play containing a position and a length in seconds.
    /// </summary>
    public class TimedMusic
    {
        /// <summary>
        /// The wrapped mediaplayer 
        /// </summary>
        private dynamic Music { get; set; }
        
        private float Start { get; set; }


        private float End { get; set; }
        
        private bool Started { get; set; }

        private double SummedTime { get; set; }

        /// <summary>
        /// The file path is made absolute because MediaPlayer opens a URI.
        /// </summary>
        public TimedMusic(string musicFile, float start=0, float end=float.MaxValue)
        {
            var player = new MediaPlayer();
            player.Open(new System.Uri(Path.GetFullPath(musicFile)));
            Music = player;
            Start = start;
            End = end;
            Started = false;
            SummedTime = 0;
        }

        public void Update(double time)
        {
            SummedTime += time;
            // With start 2 and one-second updates, playback begins on the update that brings the
            // total to 2. If a single update jumps from below start to past end, playback never
            // begins.
            if ((SummedTime >= Start) && (End >= SummedTime) && !Started)
            {
                Music.Play();
                Started = true;
            }else if (Started && (SummedTime > End))
            {
                // Started stays true, so Stop is called again on every later update.
                Music.Stop();
            }
        }

        public void Stop()
        {
            if (Started)
            {
                Music.Stop();
                // The accumulated time is kept, so a later Update that still lies within the
                // window starts playback again.
                Started = false;
            }
        }

    };



}

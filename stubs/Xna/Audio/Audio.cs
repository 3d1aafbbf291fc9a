// Part of the XNA 3.1 stand-in (see README): XACT audio; nothing is read or heard, each cue played writes a line "cue NAME".
using System;
using Microsoft.Xna.Framework;

namespace Microsoft.Xna.Framework.Audio
{
    public enum AudioStopOptions { AsAuthored, Immediate }

    public class AudioEngine
    {
        public AudioEngine(string settingsFile) { }
        public void Update() { }
    }

    public class WaveBank
    {
        public WaveBank(AudioEngine audioEngine, string nonStreamingWaveBankFilename) { }
    }

    public class SoundBank
    {
        public SoundBank(AudioEngine audioEngine, string filename) { }
        public Cue GetCue(string name) { return new Cue(name); }
        public void PlayCue(string name) { Cue.Print(name); }
    }

    public class Cue : IDisposable
    {
        bool played, paused;
        internal Cue(string name) { Name = name; }
        public string Name { get; }
        public bool IsPlaying => played && !IsStopped;
        public bool IsPaused => paused && IsPlaying;
        public bool IsStopping => false;
        public bool IsStopped { get; private set; }
        public bool IsDisposed { get; private set; }

        public void Play() { played = true; Print(Name); }
        public void Pause() { paused = true; }
        public void Stop(AudioStopOptions options) { IsStopped = true; }
        public void Apply3D(AudioListener listener, AudioEmitter emitter) { }
        public void Dispose() { IsStopped = true; IsDisposed = true; }

        internal static void Print(string name) { Console.Out.WriteLine("cue " + name); }
    }

    public class AudioListener
    {
        public Vector3 Position { get; set; }
        public Vector3 Forward { get; set; }
        public Vector3 Up { get; set; }
    }

    public class AudioEmitter
    {
        public Vector3 Position { get; set; }
        public Vector3 Forward { get; set; }
        public Vector3 Up { get; set; }
    }
}

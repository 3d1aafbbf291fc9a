using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace Bullet_Trap
{
  public class AudioComponent : GameComponent
  {
    // Stores and sets listener position
    AudioListener m_AudioListener = new AudioListener();
    internal Vector2 Position
    {
        set { m_AudioListener.Position = new Vector3(value, 0); }
    }

    AudioEngine m_AudioEngine;
    WaveBank m_WaveBank;
    public SoundBank m_SoundBank;
    Cue cue;
    // Cues started by PlayCueC, by name, for pausing, stopping and checking
    Dictionary<string, Cue> m_Cues = new Dictionary<string, Cue>();

    // Stores currently played (3D) Cues
    List<PlayingAudioCue> m_PlayingCues = new List<PlayingAudioCue>();
    
    public AudioComponent(Game game)
      : base(game)
    {
      m_AudioListener.Forward = new Vector3(0, 0, -1);
      m_AudioListener.Up = new Vector3(0, 1, 0);
    }

    public override void Initialize()
    {
      // Create and load audio engine and sound bank
      m_AudioEngine = new AudioEngine("Content\\sfx.xgs");
      m_WaveBank = new WaveBank(m_AudioEngine, "Content\\Wave Bank.xwb");
      if (m_WaveBank != null)
      {
        m_SoundBank = new SoundBank(m_AudioEngine, "Content\\Sound Bank.xsb");
      }

      base.Initialize();
    }

    public override void Update(GameTime gameTime)
    {
      // Process audio engine
      m_AudioEngine.Update();

      base.Update(gameTime);

      // Remove Cues that have stopped from list
      m_PlayingCues.RemoveAll(
        delegate(PlayingAudioCue Cue)
        {
          return Cue.PlayingCue.IsStopped 
              || Cue.PlayingCue.IsStopping;
        });

      // Create and setup an AudioEmitter
      AudioEmitter AudioEmitter = new AudioEmitter();
      AudioEmitter.Forward = new Vector3(0, 0, 1);
      AudioEmitter.Up = new Vector3(0, 1, 0);

      // Set the position of the emitter and apply it to 
      // all playing Cues
      foreach (PlayingAudioCue CueItem in m_PlayingCues)
      {
        if (CueItem.StaticPosition)
        {
          AudioEmitter.Position = new Vector3(CueItem.Position, 0);
        }
        else if (CueItem.GetPosition != null)
        {
          AudioEmitter.Position = new Vector3(CueItem.GetPosition(), 0);
        }
        else
        {
          continue;
        }

        CueItem.PlayingCue.Apply3D(m_AudioListener, AudioEmitter);
      }
    }

    /* methods for playing sounds */
    // Play a standard, '2D' cue
    public void PlayCue(string CueName)
    {
      m_SoundBank.PlayCue(CueName);
    }

    public void PlayCueC(string CueName)
    {
        m_Cues[CueName] = cue = m_SoundBank.GetCue(CueName);
        cue.Play();
    }
    public void pauseCue(string CueName)
    {
        if (m_Cues.TryGetValue(CueName, out cue))
            cue.Pause();
    }
    public void StopCue(string CueName)
    {
        if (m_Cues.TryGetValue(CueName, out cue))
            cue.Stop(AudioStopOptions.Immediate);
    }

    public bool CueIsPlaying(string CueName)
    {
      if (m_Cues.TryGetValue(CueName, out cue) && cue.IsPlaying) return true;
      else return false;
    }

    public void PlayCue(string CueName, Vector3 Position)
    {
    }

    /* now for the syntatic sugar bit */
    // Stores a playing 3D Cue
    public class PlayingAudioCue
    {
      public Cue PlayingCue; // The cue
      /* either */
      // Position
      public bool StaticPosition; // Is the position static?
      public Vector2 Position; // Position of sound, set at creation if StaticPosition = true
      /* or */
      // Delegate to get position from
      public delegate Vector2 GetPositionDelegate();
      public GetPositionDelegate GetPosition;
    }
  }
}

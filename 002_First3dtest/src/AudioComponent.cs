/*
 * Loads the XACT sound data and plays named cues through it. Initialize creates the engine, the
 * wave bank and the sound bank, so it must run before any play call. Update advances the engine
 * each frame and sets 3D positioning for the cues in m_PlayingCues. PlayCue starts a cue and keeps
 * no handle to it. PlayCueC keeps its cue by name so that pauseCue, StopCue and CueIsPlaying can
 * find it later.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace First3d_test
{
    public class AudioComponent : GameComponent
    {
        private AudioEngine m_AudioEngine;
        private WaveBank m_WaveBank;
        public SoundBank m_SoundBank;
        /// <summary>
        /// Shared scratch slot: PlayCueC and every lookup write the cue they touch here, so it
        /// holds whichever cue was touched last.
        /// </summary>
        private Cue cue;
        // Cues started by PlayCueC, by name, for pausing, stopping and checking
        private Dictionary<string, Cue> m_Cues = new Dictionary<string, Cue>();
        private AudioListener m_AudioListener = new AudioListener();
        /// <summary>
        /// Cues that get a 3D position. Update drops the stopped ones and positions the rest each
        /// frame.
        /// </summary>
        private List<PlayingAudioCue> m_PlayingCues = new List<PlayingAudioCue>();
        
        /// <summary>
        /// Maps a 2D point onto the XY plane with z = 0, so (3, 4) places the listener at (3, 4,
        /// 0).
        /// </summary>
        internal Vector2 Position
        {
            set
            {
                m_AudioListener.Position = new Vector3(value, 0);
            }
        }

        public AudioComponent(Game game)
            : base(game)
        {
            // The listener faces -Z with +Y up, and the emitters in Update use the same up vector.
            m_AudioListener.Forward = new Vector3(0, 0, -1);
            m_AudioListener.Up = new Vector3(0, 1, 0);
        }

        public override void Initialize()
        {
            m_AudioEngine = new AudioEngine(@"Content\sfx.xgs");
            m_WaveBank = new WaveBank(m_AudioEngine, @"Content\Wave Bank.xwb");

            if (m_WaveBank != null)
            {
                m_SoundBank = new SoundBank(m_AudioEngine, @"Content\Sound Bank.xsb");
            }

            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            // XACT cues only progress while the engine is updated regularly, so this call comes
            // before any cue handling.
            m_AudioEngine.Update();

            base.Update(gameTime);

            // Stopped or stopping cues are removed first, so Apply3D below only runs on cues that
            // are still live.
            m_PlayingCues.RemoveAll(delegate(PlayingAudioCue Cue)
            { return Cue.PlayingCue.IsStopped | Cue.PlayingCue.IsStopping; });

            // One emitter is reused for every cue. Its Position is overwritten before each
            // Apply3D, and it faces +Z, opposite the listener.
            AudioEmitter Emitter = new AudioEmitter();
            Emitter.Forward = new Vector3(0, 0, 1);
            Emitter.Up = new Vector3(0, 1, 0);

            foreach (var Item in m_PlayingCues)
            {
                if (Item.StaticPosition == true)
                {
                    Emitter.Position = new Vector3(Item.Position, 0);
                }
                else
                {
                    // A moving cue that has no position callback is skipped and keeps whatever 3D
                    // settings it last had.
                    if (Item.GetPosition == null)
                    {
                        continue;
                    }
                    else
                    {
                        Emitter.Position = new Vector3(Item.GetPosition(), 0);
                    }
                }

                Item.PlayingCue.Apply3D(m_AudioListener, Emitter);

            }
        }
        public void PlayCue(string CueName)
        {
            m_SoundBank.PlayCue(CueName);
        }

        public void PlayCueC(string CueName)
        {
            // GetCue returns a fresh cue instance. Storing it under the name replaces any earlier
            // cue with that name, and the earlier one keeps playing but can no longer be reached
            // by name.
            m_Cues[CueName] = cue = m_SoundBank.GetCue(CueName);
            cue.Play();
        }

        /// <summary>
        /// Names never started with PlayCueC are ignored.
        /// </summary>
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

        /// <summary>
        /// Returns false for unknown names and for cues that no longer report IsPlaying.
        /// </summary>
        public bool CueIsPlaying(string CueName)
        {
            bool returnValue;

            if (m_Cues.TryGetValue(CueName, out cue) && cue.IsPlaying)
            {
                returnValue = true;
            }
            else
            {
                returnValue = false;
            }
            return returnValue;
        }

        public void PlayCue(string CueName, Vector3 Position)
        {
            
        }

        /// <summary>
        /// Describes one tracked cue. When StaticPosition is true, Update uses the fixed Position;
        /// otherwise it calls GetPosition every frame.
        /// </summary>
        public class PlayingAudioCue
        {
            public Cue PlayingCue;
            public bool StaticPosition;
            public Vector2 Position;
            public GetPositionDelegate GetPosition;
            public delegate Vector2 GetPositionDelegate();
        }
    }
}

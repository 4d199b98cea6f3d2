/*
 * Holds the audio, online and AI speed settings, clamps volumes to 0–1, and broadcasts each change
 * through static callbacks. Every property setter goes through an Update method, so any write
 * clamps, stores and notifies in one place. Awake applies the default volumes and marks the game
 * online through that same path. Each AI speed change is also pushed to GameData.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace CTD
{
    public class Settings : MonoBehaviour
    {
        //Audio
        [Range(0, 1)] readonly float defaultBGMVolume = 0.3f;
        [Range(0, 1)] float _volumeBGM;
        [Range(0, 1)] float _volumeSFX;
        [Range(0, 1)] readonly float defaultSFXVolume = 0.7f;

        //Network
        bool _isPlayingOnline;

        //AI
        GameSpeed _AISpeed;
        public float speedValue;

        public float volumeBGM
        {
            get { return _volumeBGM; }
            set { UpdateMusicVolume( value ); }
        }

        public float volumeSFX
        {
            get { return _volumeSFX; }
            set { UpdateSFXVolume( value ); }
        }

        public bool isPlayingOnline
        {
            get { return _isPlayingOnline; }
            set { UpdateOnlineStatus( value ); }
        }

        public GameSpeed AISpeed
        {
            get { return _AISpeed; }
            // Goes through the slider's position for that speed: Slow 0, Normal 1, Fast 2.
            set { UpdateAISpeed( GameSpeed.Slow - value ); }
        }

        public static Action<float> onMusicVolumeChanged;
        public static Action<float> onSFXVolumeChanged;
        public static Action<bool> onOnlineStatusChanged;
        public static Action<GameSpeed> onAISpeedChanged;

        public static Settings instance;
        public static SettingsView viewInstance;

        void Awake()
        {
            viewInstance = FindObjectOfType<SettingsView>();
            // This goes through the property, so onOnlineStatusChanged fires for this initial
            // value too.
            isPlayingOnline = true;
            UpdateMusicVolume( defaultBGMVolume );
            UpdateSFXVolume( defaultSFXVolume );
        }

        public void UpdateMusicVolume( float newValue )
        {
            // Clamps to 0–1, so 1.4 becomes 1 and -0.2 becomes 0, and listeners get the clamped
            // value.
            _volumeBGM = Mathf.Min( Mathf.Max( 0, newValue ), 1 );

            if( onMusicVolumeChanged != null )
            {
                onMusicVolumeChanged( _volumeBGM );
            }
        }

        public void UpdateSFXVolume( float newValue )
        {
            _volumeSFX = Mathf.Min( Mathf.Max( 0, newValue ), 1 );

            if( onSFXVolumeChanged != null )
            {
                onSFXVolumeChanged( _volumeSFX );
            }
        }

        public void UpdateOnlineStatus( bool isOnline )
        {
            _isPlayingOnline = isOnline;
            
            if( onOnlineStatusChanged != null )
            {
                onOnlineStatusChanged( _isPlayingOnline );
            }
        }

        /// <summary>
        /// Truncates speed to an int: 0 is Slow, 1 is Normal and 2 is Fast. Any other value, such
        /// as 3 from Instant via AISpeed, keeps the previous _AISpeed, yet speedValue still stores
        /// the raw number and the previous speed is sent on.
        /// </summary>
        public void UpdateAISpeed( float speed )
        {

            switch( (int)speed )
            {
                    
                    case 0 : _AISpeed = GameSpeed.Slow;
                    break;

                    case 1 : _AISpeed = GameSpeed.Normal;
                    break;

                    case 2 : _AISpeed = GameSpeed.Fast;
                    break;
            }
            speedValue = speed;

            GameData.SetGameSpeed( _AISpeed );

            if( onAISpeedChanged != null )
            {
                onAISpeedChanged( _AISpeed );
            }
        }
    }
}

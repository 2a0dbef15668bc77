/*
 * Keeps one audio object that survives scene loads and is created lazily by Instance. It holds
 * loaded clips by name and two growable lists of AudioSource channels, one for music and one for
 * sounds. Load fills the parallel name and clip lists, and PlaySound and PlayMusic look the name
 * up there before routing to playAudio. Volume setters also store static volumes that unmuting
 * restores, while muting changes only the sources. A clip must be loaded before it can play: an
 * unknown name plays nothing and logs nothing.
 */
using System.Collections.Generic;
using UnityEngine;

/**
 * Basic usage
 * ===========
 * MxAudioManager.Load("your_audio_file");
 * MxAudioManager.PlaySound("hitted");
 * MxAudioManager.PlayMusic("level1");
 * or
 * MxAudioManager.PlayMusic("level0", 0);	// Change first music
 * MxAudioManager.PlayMusic("level1", 1);   // Change second music
 * 
 * MxAudioManager.PlaySound("other_sound", 1);	// Play sound on 2nd channel
 * 
 * MxAudioManager.PauseMusic();
 * MxAudioManager.ResumeMusic();
 * 
 * MxAudioManager.StopMusic();	// Stop all music channel include "level0, level1"
 * MxAudioManager.StopMusic(1); // Stop music only on 2nd channel "level1"
 * 
 * MxAudioManager.SetMusicVolume(0.8f);	// set volume for all music channel
 * MxAudioManager.MuteMusic();	// mute all music
 * MxAudioManager.UnMuteMusic();	// un-mute all music
 * 
 * MxAudioManager.SetSoundVolume(0.0f);
 * MxAudioManager.MuteSound();
 * MxAudioManager.UnMuteSound();
 * 
 * MxAudioManager.Clear();	// This will clear all audio that we loaded previously
 * 
 * MxAudioManager.AudioPath = "Sounds/";	// Audio is loaded
 * using Resources.Load("Sounds/" + your_audio_file)
 */

public class MxAudioManager : MonoBehaviour
{

		/// <summary>
		/// Created on first access to Instance and cleared on quit.
		/// </summary>
		static	MxAudioManager	instance;
		#region LIST OF ALL AUDIO CONTENT
		/// <summary>
		/// Parallel to m_audioClip: the name at index i belongs to the clip at index i, so both
		/// lists are added to and cleared together.
		/// </summary>
		List<string>		m_audioList = new List<string>();
		List<AudioClip>		m_audioClip = new List<AudioClip>();
		/// <summary>
		/// The channel number is the list index; a channel's source is created on first use and
		/// then kept.
		/// </summary>
		List<AudioSource>	m_soundSource = new List<AudioSource>();
		List<AudioSource>	m_musicSource = new List<AudioSource>();
		#endregion
		#region PATH FOR AUDIO
		/// <summary>
		/// Prefix for Resources.Load paths: "Sounds/" plus "hit" loads "Sounds/hit".
		/// </summary>
		public static string AudioPath = "Sounds/";
		#endregion
		#region VOLUME OF SOUND and MUSIC
		/// <summary>
		/// The last volumes passed to SetMusicVolume and SetSoundVolume. UnMute restores these;
		/// Mute leaves them unchanged.
		/// </summary>
		public	static	float	VolumeMusic = 1.0f;
		public	static	float	VolumeSound = 1.0f;
		// What setMusicVol and setSoundVol last gave every source, muted or not; a new source joins at it.
		float	m_musicVolume = VolumeMusic;
		float	m_soundVolume = VolumeSound;
		#endregion
		#region PUBLIC STATIC SECTIONS
		/// <summary>
		/// Creates a new GameObject carrying this component if none exists, so any static call
		/// works without one placed in the scene.
		/// </summary>
		public	static	MxAudioManager	Instance
		{
				get
				{
						if (instance == null)
						{
								instance = new GameObject("AudioManager").AddComponent<MxAudioManager>();
						}
			
						return instance;
				}
		}
		#endregion
		#region CORE FUNCTION BY UNITY3D
		public void Awake()
		{
				// Keeps this object and its sources alive across scene loads.
				DontDestroyOnLoad(this.gameObject);
		}
		
		public void OnApplicationQuit()
		{
				// Dropping the static reference means a later access to Instance creates a new
				// object.
				instance = null;
		}
		#endregion
		#region LOAD AUDIO FUNCTION
		/// <summary>
		/// This overload has no duplicate check, so loading the same clip twice stores two entries;
		/// lookups always find the first.
		/// </summary>
		public static void Load(AudioClip p_clip)
		{
				Instance.m_audioList.Add(p_clip.name);
				Instance.m_audioClip.Add(p_clip);
		}
		
		/// <summary>
		/// Names already loaded are skipped, so repeated calls add no duplicates.
		/// </summary>
		public static void Load(string name)
		{
				foreach (string clipName in Instance.m_audioList)
				{
						if (clipName == name)
						{
								return;
						}
				}
				
				AudioClip clip = Resources.Load<AudioClip>(AudioPath + name);
				// A missing resource is logged and not recorded, so later play calls for this name
				// do nothing.
				if (!clip)
				{
						Debug.LogError("AudioManager Error: Trying to Load audio that not exist." + name);
						return ;
				}
				
				Instance.m_audioList.Add(name);
				Instance.m_audioClip.Add(clip);
		}
		
		
		public static void Load(string[] names)
		{
				for (int i = 0; i < names.Length; i++)
				{
						Load(names[i]);
				}
		}
		
		/// <summary>
		/// All channels are stopped before the clips are unloaded; the sources themselves stay and
		/// are reused.
		/// </summary>
		public static void Clear()
		{
				StopMusic();
				StopSound();
				
				foreach (AudioClip clip in Instance.m_audioClip)
				{
						Resources.UnloadAsset(clip);
				}
						
				Instance.m_audioList.Clear();
				Instance.m_audioClip.Clear();
		}
		#endregion
		#region SOUND CONTROL FUNCTION
		/// <summary>
		/// Defaults are channel 0, no override and no loop, which ends in PlayOneShot, so
		/// overlapping sounds can stack.
		/// </summary>
		public static void PlaySound(string name)
		{
				PlaySound(name, 0, false, false);
		}
		
		public static void PlaySound(string name, int channel)
		{
				PlaySound(name, channel, false, false);
		}
		
		public static void PlaySound(string name, int channel, bool isOverride)
		{
				PlaySound(name, channel, isOverride, false);
		}
		
		public static void PlaySound(string name, int channel, bool isOverride, bool isLoop)
		{
				Instance.playAudio(false, name, channel, isOverride, isLoop);
		}
		#endregion
		#region MUSIC CONTROL FUNCTION
		/// <summary>
		/// Music defaults to channel 0 with override and loop on.
		/// </summary>
		public static void PlayMusic(string name)
		{
				PlayMusic(name, 0, true, true);
		}
		
		public static void PlayMusic(string name, int channel)
		{
				PlayMusic(name, channel, true, true);
		}
		
		public static void PlayMusic(string name, int channel, bool isOverride)
		{
				PlayMusic(name, channel, isOverride, true);
		}
		
		public static void PlayMusic(string name, int channel, bool isOverride, bool isLoop)
		{
				Instance.playAudio(true, name, channel, isOverride, isLoop);
		}
		#endregion
		#region LIB CORE FUNCTION
		/// <summary>
		/// Plays the first clip with this name on the given channel, first creating sources up to
		/// that channel. Music and looping sounds use the source's clip slot; anything else plays
		/// as a one-shot.
		/// </summary>
		void playAudio(bool isMusic, string name, int channel, bool isOverride, bool isLoop)
		{
				for (int i = 0; i < Instance.m_audioList.Count; i++)
				{
						if (Instance.m_audioList[i] == name)
						{
								List<AudioSource> sources;
								if (isMusic)
								{
										sources = Instance.m_musicSource;
								}
								else
								{
										sources = Instance.m_soundSource;
								}
				
								// An existing channel is stopped first only when isOverride is
								// set; newly created sources start stopped anyway.
								if (sources.Count > channel)
								{
										if (isOverride)
										{
												sources[channel].Stop();
										}
								}
								else
								{
										// Every missing index is filled. Asking for channel 2 with
										// no sources adds sources 0, 1 and 2, each at the current
										// volume.
										while (sources.Count <= channel)
										{
												AudioSource source = Instance.gameObject.AddComponent<AudioSource>();
												sources.Add(source);
												
												if (isMusic)
												{
														source.volume = m_musicVolume;
												}
												else
												{
														source.volume = m_soundVolume;
												}
										}
								}
				
								// If the same clip is already playing on this channel, it is left
								// alone, so repeated PlayMusic calls don't restart the track
								// unless isOverride stopped it above.
								if (isMusic || isLoop)
								{
										if (sources[channel].clip == Instance.m_audioClip[i])
										{
												if (sources[channel].isPlaying)
												{
														return;
												}

												sources[channel].loop = isLoop;
												sources[channel].Play ();
										}
										else
										{
												sources[channel].clip = Instance.m_audioClip[i];
												sources[channel].loop = isLoop;
												sources[channel].Play();
										}
								}
								else
								{
										// A one-shot plays over whatever the source is doing and
										// leaves its clip and loop setting unchanged.
										sources[channel].PlayOneShot(Instance.m_audioClip[i]);
								}
				
								return;
						}
				}
		}
		#endregion
		#region SOUND CONTROL FUNCTION
		public static void StopSound()
		{
				foreach (AudioSource source in Instance.m_soundSource)
				{
						source.Stop();
				}
		}
		
		/// <summary>
		/// A channel that was never created is ignored.
		/// </summary>
		public static void StopSound(int channel)
		{
				if (Instance.m_soundSource.Count > channel)
				{
						Instance.m_soundSource[channel].Stop();
				}
		}
		
		public static void SetSoundVolume(float volume)
		{
				VolumeSound = volume;	//backup for next ...
				Instance.setSoundVol(volume);
		}
		
		/// <summary>
		/// Zeroes the sources and m_soundVolume but keeps VolumeSound for UnMuteSound. Channels
		/// created while muted therefore also start silent.
		/// </summary>
		public static void MuteSound()
		{
				Instance.setSoundVol(0.0f);
		}
		
		public static void UnMuteSound()
		{
				Instance.setSoundVol(VolumeSound);
		}
		
		/// <summary>
		/// Storing m_soundVolume makes sources created later by playAudio start at this level.
		/// </summary>
		void setSoundVol(float volume)
		{
			m_soundVolume = volume;
			foreach (AudioSource source in m_soundSource)
				{
						source.volume = volume;
				}
		}
		#endregion
		#region MUSIC CONTROL FUNCTION
		public static void StopMusic()
		{
				foreach (AudioSource source in Instance.m_musicSource)
				{
						source.Stop();
				}
		}
		
		public static void StopMusic(int channel)
		{
				if (Instance.m_musicSource.Count > channel)
				{
						Instance.m_musicSource[channel].Stop();
				}
		}
		
		public static void SetMusicVolume(float volume)
		{
				VolumeMusic = volume;	//backup for next ...
				Instance.setMusicVol(volume);
		}
		
		public static void MuteMusic()
		{
				Instance.setMusicVol(0.0f);
		}
		
		public static void UnMuteMusic()
		{
				Instance.setMusicVol(VolumeMusic);
		}
		
		void setMusicVol(float volume)
		{
			m_musicVolume = volume;
			foreach (AudioSource source in m_musicSource)
				{
						source.volume = volume;
				}
		}
		
		
		/// <summary>
		/// Pauses every music channel; ResumeMusic later calls Play on every music source,
		/// including ones that were stopped rather than paused.
		/// </summary>
		public static void PauseMusic()
		{
				foreach (AudioSource source in Instance.m_musicSource)
				{
						source.Pause();
				}
		}
		
		public static void PauseMusic(int channel)
		{
				if (Instance.m_musicSource.Count > channel)
				{
						Instance.m_musicSource[channel].Pause();
				}
		}

		public static void ResumeMusic()
		{
				foreach (AudioSource source in Instance.m_musicSource)
				{
						source.Play();
				}
		}
		
		public static void ResumeMusic(int channel)
		{
				if (Instance.m_musicSource.Count > channel)
				{
						Instance.m_musicSource[channel].Play();
				}
		}
		#endregion
}

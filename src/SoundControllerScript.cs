using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Music and sounds of the game, kept across scenes. Clips load from Resources: "Sound/BGM" + n
/// for music, "Sound/" + name for every other sound.
/// </summary>
public class SoundControllerScript : MonoBehaviour {
    private static SoundControllerScript _identity;

    public AudioSource musicAudio;
    public AudioSource messageAudio;
    public AudioSource effectAudio;
    public AudioSource speakerAudio;
    public AudioSource skillEffectAudio;
    public List<AudioSource> subAudios = new List<AudioSource>();

    public float musicValue = 1f;
    public float songValue = 1f;

    public static SoundControllerScript identity(){
        return _identity;
    }

    void Awake(){
        _identity = this;
        DontDestroyOnLoad( gameObject );
        musicAudio = gameObject.AddComponent<AudioSource>();
        musicAudio.loop = true;
        messageAudio = gameObject.AddComponent<AudioSource>();
        effectAudio = gameObject.AddComponent<AudioSource>();
        speakerAudio = gameObject.AddComponent<AudioSource>();
        skillEffectAudio = gameObject.AddComponent<AudioSource>();
        init();
    }

    /// <summary>
    /// Reads the music and sound volumes from PlayerPrefs (1 when unset).
    /// </summary>
    public void init(){
        musicValue = PlayerPrefs.GetFloat( GameConfig.PLAYERPREFS_MUSIC_VALUE, 1f );
        songValue = PlayerPrefs.GetFloat( GameConfig.PLAYERPREFS_SONG_VALUE, 1f );
        musicAudio.volume = musicValue;
    }

    public void PlayBGMusic(int _index){
        Play( musicAudio, "Sound/BGM" + _index, musicValue );
    }

    public void PlayMessageSound(string _name){
        Play( messageAudio, "Sound/" + _name, songValue );
    }

    public void PlaySoundEffect(string _name){
        Play( effectAudio, "Sound/" + _name, songValue );
    }

    public void PlaySoundSpeaker(string _name){
        Play( speakerAudio, "Sound/" + _name, songValue );
    }

    public void PlaySoundSkillEffect(string _name){
        Play( skillEffectAudio, "Sound/" + _name, songValue );
    }

    /// <summary>
    /// Stops every sound and the registered sources; the music plays on.
    /// </summary>
    public void StopSound(){
        messageAudio.Stop();
        effectAudio.Stop();
        speakerAudio.Stop();
        skillEffectAudio.Stop();
        foreach( AudioSource _audio in subAudios ){
            // Sources of a scene left behind are destroyed.
            if( _audio ){
                _audio.Stop();
            }
        }
    }

    public float GetSongValue(){
        return songValue;
    }

    public void AddSubAuido(AudioSource _audio){
        subAudios.Add( _audio );
    }

    private void Play(AudioSource _source, string _path, float _volume){
        _source.clip = Resources.Load( _path, typeof(AudioClip) ) as AudioClip;
        if( _source.clip != null ){
            _source.volume = _volume;
            _source.Play();
        }
    }
}

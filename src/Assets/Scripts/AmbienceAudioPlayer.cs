/*
 * Plays layered background audio: two ambience tracks and five music tracks, each on its own
 * AudioSource, with clips drawn at random from an inside set or an outside set. Update refills any
 * source that stops and then calls SetVolume, which every frame mutes, fades out, or cross-fades
 * the two ambience sources toward the active set's levels. The inside flag is the shared state:
 * scene loads set it from outsideRoomsList, M_ChangeAmbience flips it and reloads clips, and
 * LoadRandomMusic and SetVolume both read it.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(AudioSource))]
public class AmbienceAudioPlayer : MonoBehaviour {


    /// <summary>
    /// The two ambience sources play at the same time and SetVolume cross-fades between them; their
    /// clips come from the same index in the inside and outside ambient lists.
    /// </summary>
    public AudioSource ambientAudioSourceOutside;
    public AudioSource ambientAudioSourceInside;
    public AudioSource musicAudioSource1;
    public AudioSource musicAudioSource2;
    public AudioSource musicAudioSource3;
    public AudioSource musicAudioSource4;
    public AudioSource musicAudioSource5;

    /// <summary>
    /// Fade rates are in volume units per second. With the defaults, going from 0 to an
    /// ambientVolume of 1 takes about 2.2 s outside and about 6.7 s inside.
    /// </summary>
    public float speedOutside = .45f;
    public float speedInside = .15f;

    [System.Serializable]
    public class SomAmbiente {
        public List<AudioClip> ambientSounds;
        public List<AudioClip> musicSounds1;
        public List<AudioClip> musicSounds2;
        public List<AudioClip> musicSounds3;
        public List<AudioClip> musicSounds4;
        public List<AudioClip> musicSounds5;
        public float ambientVolume = 1;
        public float music1Volume = 1;
        public float music2Volume = 1;
        public float music3Volume = 1;
        public float music4Volume = 1;
        public float music5Volume = 1;

    }

    public SomAmbiente OutsideDefines;
    public SomAmbiente InsideDefines;
    public SomAmbiente SupernaturalDefines;
    public List<string> outsideRoomsList;

    /// <summary>
    /// mute zeroes every source and takes precedence over fadeOut; fadeOut lowers every source
    /// toward zero and takes precedence over the inside/outside blend.
    /// </summary>
    public bool inside = false;
    public bool mute = false;
    public bool fadeOut = false;

    /// <summary>
    /// On each scene load mute is cleared unless the scene is 0_INTRO_1, where mute keeps its
    /// previous value. Scenes starting with SU_ or named 0_FARID are muted again. A scene counts as
    /// inside unless its name is in outsideRoomsList. Clips are not reloaded here, so each music
    /// source switches sets only when its current track ends.
    /// </summary>
    void OnLevelWasLoaded(int level) {
        if (Application.loadedLevelName != "0_INTRO_1")
            mute = false;

        if (Application.loadedLevelName.Substring(0, 3) == "SU_" || Application.loadedLevelName == "0_FARID") {
            mute = true;
        }

        inside = true;
        foreach (string roomName in outsideRoomsList) {
            if (Application.loadedLevelName == roomName)
                inside = false;
        }

    }

    /// <summary>
    /// Starts muted, so every source is at volume zero until a scene load clears mute. After that
    /// the active ambience fades up from zero, while music jumps to its set volume.
    /// </summary>
    void Awake() {
        mute = true;
        SetVolume();
    }
    // Use this for initialization
    void Start() {

        // Each list read here must be non-empty, since an element is indexed from it. Music clips
        // come from the set named by inside at this moment.
        LoadRandomAmbience();
        LoadRandomMusic(1);
        LoadRandomMusic(2);
        LoadRandomMusic(3);
        LoadRandomMusic(4);
        LoadRandomMusic(5);

        ambientAudioSourceOutside.Play();
        ambientAudioSourceInside.Play();
        musicAudioSource1.Play();
        musicAudioSource2.Play();
        musicAudioSource3.Play();
        musicAudioSource4.Play();
        musicAudioSource5.Play();


    }

    // Update is called once per frame
    void Update() {

        // The two ambience sources restart together only after both have stopped, which keeps the
        // pair on matching tracks. Each music source is refilled on its own as soon as it stops.
        if (!ambientAudioSourceOutside.isPlaying && !ambientAudioSourceInside.isPlaying) {

            LoadRandomAmbience();

            ambientAudioSourceOutside.Play();
            ambientAudioSourceInside.Play();

        }

        if (!musicAudioSource1.isPlaying) {
            LoadRandomMusic(1);
            musicAudioSource1.Play();
        }

        if (!musicAudioSource2.isPlaying) {
            LoadRandomMusic(2);
            musicAudioSource2.Play();
        }


        if (!musicAudioSource3.isPlaying) {
            LoadRandomMusic(3);
            musicAudioSource3.Play();
        }



        if (!musicAudioSource4.isPlaying) {
            LoadRandomMusic(4);
            musicAudioSource4.Play();
        }


        if (!musicAudioSource5.isPlaying) {
            LoadRandomMusic(5);
            musicAudioSource5.Play();
        }

        // Volumes are recomputed every frame, and that is what produces the gradual fades.
        SetVolume();
    }

    /// <summary>
    /// Ambience fades each frame by rate times Time.deltaTime, while music volumes are set straight
    /// to the active set's values.
    /// </summary>
    void SetVolume() {

        if (mute) {
            ambientAudioSourceInside.volume = 0;
            ambientAudioSourceOutside.volume = 0;
            musicAudioSource1.volume = 0;
            musicAudioSource2.volume = 0;
            musicAudioSource3.volume = 0;
            musicAudioSource4.volume = 0;
            musicAudioSource5.volume = 0;
            return;
        }

        // Each source drops by 0.1 per second until it reaches or passes zero, so a fade from
        // volume 1 takes about 10 s.
        if (fadeOut) {
            if (ambientAudioSourceInside.volume > 0)
                ambientAudioSourceInside.volume -= (.1f * Time.deltaTime);
            if (ambientAudioSourceOutside.volume > 0)
                ambientAudioSourceOutside.volume -= (.1f * Time.deltaTime);
            if (musicAudioSource1.volume > 0)
                musicAudioSource1.volume -= (.1f * Time.deltaTime);
            if (musicAudioSource2.volume > 0)
                musicAudioSource2.volume -= (.1f * Time.deltaTime);
            if (musicAudioSource3.volume > 0)
                musicAudioSource3.volume -= (.1f * Time.deltaTime);
            if (musicAudioSource4.volume > 0)
                musicAudioSource4.volume -= (.1f * Time.deltaTime);
            if (musicAudioSource5.volume > 0)
                musicAudioSource5.volume -= (.1f * Time.deltaTime);
            return;
        }


        if (!inside) {

            // Outside: the inside ambience fades out, and the outside ambience fades up until it
            // is clamped at its target so it does not overshoot.
            if (ambientAudioSourceInside.volume > 0)
                ambientAudioSourceInside.volume -= speedInside * Time.deltaTime;
            else
                ambientAudioSourceInside.volume = 0;

            if (ambientAudioSourceOutside.volume < OutsideDefines.ambientVolume)
                ambientAudioSourceOutside.volume += speedOutside * Time.deltaTime;
            else
                ambientAudioSourceOutside.volume = OutsideDefines.ambientVolume;

            musicAudioSource1.volume = OutsideDefines.music1Volume;
            musicAudioSource2.volume = OutsideDefines.music2Volume;
            musicAudioSource3.volume = OutsideDefines.music3Volume;
            musicAudioSource4.volume = OutsideDefines.music4Volume;
            musicAudioSource5.volume = OutsideDefines.music5Volume;

        }
        else {

            // Inside: the mirror case. Each source still uses its own rate.
            if (ambientAudioSourceOutside.volume > 0)
                ambientAudioSourceOutside.volume -= speedOutside * Time.deltaTime;
            else
                ambientAudioSourceOutside.volume = 0;

            if (ambientAudioSourceInside.volume < InsideDefines.ambientVolume)
                ambientAudioSourceInside.volume += speedInside * Time.deltaTime;
            else
                ambientAudioSourceInside.volume = InsideDefines.ambientVolume;


            musicAudioSource1.volume = InsideDefines.music1Volume;
            musicAudioSource2.volume = InsideDefines.music2Volume;
            musicAudioSource3.volume = InsideDefines.music3Volume;
            musicAudioSource4.volume = InsideDefines.music4Volume;
            musicAudioSource5.volume = InsideDefines.music5Volume;

        }

    }


    /// <summary>
    /// One index serves both lists, so the inside and outside ambient lists are paired by position,
    /// and the outside list needs at least as many entries as the inside one. Random.Range with
    /// ints excludes the upper bound, so a list of 3 yields 0, 1 or 2.
    /// </summary>
    void LoadRandomAmbience() {
        int newTrack = Random.Range(0, InsideDefines.ambientSounds.Count);

        ambientAudioSourceInside.clip = InsideDefines.ambientSounds[newTrack];
        ambientAudioSourceOutside.clip = OutsideDefines.ambientSounds[newTrack];


    }

    /// <summary>
    /// Picks a random clip for one music source without starting playback. Values other than 1 to 5
    /// change nothing.
    /// </summary>
    void LoadRandomMusic(int musicNumber) {

        int newTrack;

        if (inside) {

            if (musicNumber == 1) {
                newTrack = Random.Range(0, InsideDefines.musicSounds1.Count);
                musicAudioSource1.clip = InsideDefines.musicSounds1[newTrack];
            }

            if (musicNumber == 2) {
                newTrack = Random.Range(0, InsideDefines.musicSounds2.Count);
                musicAudioSource2.clip = InsideDefines.musicSounds2[newTrack];
            }

            if (musicNumber == 3) {
                newTrack = Random.Range(0, InsideDefines.musicSounds3.Count);
                musicAudioSource3.clip = InsideDefines.musicSounds3[newTrack];
            }

            if (musicNumber == 4) {
                newTrack = Random.Range(0, InsideDefines.musicSounds4.Count);
                musicAudioSource4.clip = InsideDefines.musicSounds4[newTrack];
            }

            if (musicNumber == 5) {
                newTrack = Random.Range(0, InsideDefines.musicSounds5.Count);
                musicAudioSource5.clip = InsideDefines.musicSounds5[newTrack];
            }

        }
        else {

            if (musicNumber == 1) {
                newTrack = Random.Range(0, OutsideDefines.musicSounds1.Count);
                musicAudioSource1.clip = OutsideDefines.musicSounds1[newTrack];
            }

            if (musicNumber == 2) {
                newTrack = Random.Range(0, OutsideDefines.musicSounds2.Count);
                musicAudioSource2.clip = OutsideDefines.musicSounds2[newTrack];
            }

            if (musicNumber == 3) {
                newTrack = Random.Range(0, OutsideDefines.musicSounds3.Count);
                musicAudioSource3.clip = OutsideDefines.musicSounds3[newTrack];
            }

            if (musicNumber == 4) {
                newTrack = Random.Range(0, OutsideDefines.musicSounds4.Count);
                musicAudioSource4.clip = OutsideDefines.musicSounds4[newTrack];
            }

            if (musicNumber == 5) {
                newTrack = Random.Range(0, OutsideDefines.musicSounds5.Count);
                musicAudioSource5.clip = OutsideDefines.musicSounds5[newTrack];
            }

        }


    }


    /// <summary>
    /// Acts only when the mode actually changes. inside is set before clips are chosen so that
    /// LoadRandomMusic reads the new set. Every source then restarts from its new clip, and
    /// SetVolume cross-fades the ambience over the following frames.
    /// </summary>
    void M_ChangeAmbience(bool turnToInside) {

        if (turnToInside) {
            if (!inside) {
                inside = true;
                LoadRandomAmbience();

                LoadRandomMusic(1);
                LoadRandomMusic(2);
                LoadRandomMusic(3);
                LoadRandomMusic(4);
                LoadRandomMusic(5);


                ambientAudioSourceOutside.Play();
                ambientAudioSourceInside.Play();
                musicAudioSource1.Play();
                musicAudioSource2.Play();
                musicAudioSource3.Play();
                musicAudioSource4.Play();
                musicAudioSource5.Play();

            }

        }
        else {
            if (inside) {
                inside = false;
                LoadRandomAmbience();

                LoadRandomMusic(1);
                LoadRandomMusic(2);
                LoadRandomMusic(3);
                LoadRandomMusic(4);
                LoadRandomMusic(5);

                ambientAudioSourceOutside.Play();
                ambientAudioSourceInside.Play();
                musicAudioSource1.Play();
                musicAudioSource2.Play();
                musicAudioSource3.Play();
                musicAudioSource4.Play();
                musicAudioSource5.Play();

            }


        }
    }
}

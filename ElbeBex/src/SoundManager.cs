/*
 * Plays random radio clips back to back. On a countdown, it crossfades to looping white noise for
 * five seconds, then fades the radio back in. Awake sets up the singleton and two AudioSources,
 * with the noise looping silently from the start. ControlAssign.updateGame calls setNextInterrupt
 * with each deal's hold time, so the noise starts five seconds before the next reshuffle. After an
 * interrupt, Update schedules the next one 45 seconds later in case no deal resets it.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour {

    public static SoundManager instance = null;


    public AudioClip[] radioFiles;

    public AudioClip jingle;
    public AudioClip whiteNoise;
    public AudioClip sirenSound;
    public AudioClip wiperSound;

    private enum RADIO_STATES
    {
        RADIO, WHITE_NOISE
    };

    private AudioSource radioSource;
    private AudioSource whiteNoiseSource;
    private AudioSource sirenSource;
    private AudioSource wiperSource;

    private RADIO_STATES CURRENT_STATE;

    private float songDuration;

    private float lowPitchRange = .6f;
    private float highPitchRange = 1.4f;
    private int fadingTime = 2; //sec
    private int jingleTime = 8; //sec
    private float whiteNoiseTime = 4;
    private float timeToInterrupt = 10;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(this.gameObject);
        }

        // Both sources are created here, not in Start, so the radio exists when Start plays the
        // first song.
        radioSource = this.gameObject.AddComponent<AudioSource>();
        whiteNoiseSource = this.gameObject.AddComponent<AudioSource>();

        whiteNoiseSource.volume = 0;
        whiteNoiseSource.clip = whiteNoise;
        whiteNoiseSource.loop = true;
        whiteNoiseSource.Play();

    }


    public void Start()
    {
        loadNextSong();
    }

    public void Update()
    {
        songDuration -= Time.deltaTime;
        timeToInterrupt -= Time.deltaTime;

        // When a clip's length has run out, another random clip starts, possibly the same one.
        // radioFiles needs at least one clip.
        if (songDuration <= 0)
        { //load next song
            loadNextSong();
        }

        if (timeToInterrupt <= 0)
        { //white noise interrupt

            startNoise();
            CURRENT_STATE = RADIO_STATES.WHITE_NOISE;
            whiteNoiseTime = 5;

            // setNextInterrupt subtracts 5, so this schedules the next noise 45 seconds from now.
            this.setNextInterrupt(50);
        }

        // Checked in the same frame the noise starts, so the five-second countdown begins at once.
        if (CURRENT_STATE == RADIO_STATES.WHITE_NOISE)
        {
            whiteNoiseTime -= Time.deltaTime;
            if (whiteNoiseTime <= 0)
            {
                CURRENT_STATE = RADIO_STATES.RADIO;
                endNoise();
            }
        }
    }

    private void loadNextSong()
    {
        int fileNum = UnityEngine.Random.Range(0, radioFiles.Length);

        radioSource.clip = radioFiles[fileNum];
        radioSource.Play();
        songDuration = radioFiles[fileNum].length;
    }

    //fade in white noise and fade out radio
    private void startNoise()
    {
        // Stops any fades still running so two fades never fight over the same source's volume.
        StopAllCoroutines();

        StartCoroutine(fadeInSong(1, whiteNoiseSource));
        StartCoroutine(fadeOutSong(1, radioSource));
    }

    private void endNoise()
    {
        StopAllCoroutines();

        StartCoroutine(fadeInSong(1, radioSource));
        StartCoroutine(fadeOutSong(1, whiteNoiseSource));
    }

    //Method to determine after what duraton the next interruption should occur
    public void setNextInterrupt(int seconds)
    {
        timeToInterrupt = seconds - 5;
    }

    //keep it public, might invoked with a delay
    //fade out any audio source and stop it
    public IEnumerator fadeOutSong(float FadeTime, AudioSource source)
    {
        //apply FadeTime and start song trasition, end coroutine if volume is zero
        while (source.volume > 0)
        {
            // With FadeTime 1, volume drops by the frame time each frame, going from full to
            // silent in about one second.
            source.volume -= Time.deltaTime / FadeTime;
            yield return null;
        }
    }

    //fade in any given Audiosource to maximum volume
    public IEnumerator fadeInSong(float FadeTime, AudioSource source)
    {
        
        while (source.volume < 1)
        {
            source.volume += Time.deltaTime / FadeTime;
            yield return null;
        }
    }
}

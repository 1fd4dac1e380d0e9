/*
 * Exposes sound calls through the static instance, which is set in Start. Touch, squeeze and flirt
 * share the audio source, and water log and splash share waterAudio, so starting one cuts off
 * another on the same source. The high score sound has its own source. Coin and missile sounds
 * instead switch on a separate object's AudioSource for a fixed time and then switch it off.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;
    public AudioClip Coin;
    public AudioClip TouchSound;
    public AudioClip MissileSound;
    public AudioClip WaterLog;
    public AudioClip WaterSplash;

    public AudioClip TrainRun;
    public AudioClip Squeeze;
    public AudioClip HighScore;
    public AudioSource audio;
    public AudioClip Flirt;
    public GameObject MissileSnd;
    public GameObject CoinSnd;


    [SerializeField]
    AudioSource highScoreAudio;

    [SerializeField]
    AudioSource waterAudio;


    // Use this for initialization
    void Start()
    {
        instance = this;
    }

    public void PlayCoinSound()
    {
        StartCoroutine(CoinSoundWait());
    }

    IEnumerator CoinSoundWait()
    {
        CoinSnd.GetComponent<AudioSource>().enabled = true;
        yield return new WaitForSeconds(1);
        CoinSnd.GetComponent<AudioSource>().enabled = false;
    }

    public void PlayTouchSound()
    {
        audio.clip = TouchSound;
        audio.Play();
    }

    public void PlayMissileSound()
    {
        StartCoroutine(MissileSoundWait());
    }

    IEnumerator MissileSoundWait()
    {
        // Waits 0.005 s before enabling the missile source, then keeps it on for 5 s.
        yield return new WaitForSeconds(0.005f);
        MissileSnd.GetComponent<AudioSource>().enabled = true;
        yield return new WaitForSeconds(5f);
        MissileSnd.GetComponent<AudioSource>().enabled = false;
    }

    public void PlayWaterLogSound()
    {
        waterAudio.clip = WaterLog;
        waterAudio.Play();
    }

    public void PlayWaterSplashSound()
    {
        waterAudio.clip = WaterSplash;
        waterAudio.Play();
    }

    public void PlaySqueezeSound()
    {
        audio.clip = Squeeze;
        audio.Play();
    }
    public void PlayHighScoreSound()
    {
        highScoreAudio.clip = HighScore;
        highScoreAudio.Play();
    }
    public void PlayFlirtSound()
    {
        audio.clip = Flirt;
        audio.Play();
    }
}

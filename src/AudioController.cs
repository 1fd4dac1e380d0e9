/*
 * Toggles global audio pause from a set of buttons and keeps the choice in PlayerPrefs under
 * "AudioMuted". Start restores that choice and then wires every button to ChangeAudioState.
 * SetAudio is the one place that applies the flag to AudioListener and to every icon and label.
 * ShutdownTrains separately runs a coroutine that turns down train sources for five seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class AudioController : MonoBehaviour
{
    public static AudioController Instance;

    [SerializeField] Sprite muteSprite;
    [SerializeField] Sprite workingSprite;
    [SerializeField] Button[] audioButtons;
    [SerializeField] Image[] audioButtonsImage;
    [SerializeField] Text[] audioButtonsText;

    private bool mute;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        mute = PlayerPrefs.GetInt("AudioMuted", 0) == 1;
        SetAudio();

        foreach (Button but in audioButtons)
        {
            but.onClick.AddListener(ChangeAudioState);
        }
    }

    public void ChangeAudioState()
    {
        mute = !mute;
        // Stored as 1 or 0 and written to disk right away, so the choice is not left waiting for
        // the application to quit.
        PlayerPrefs.SetInt("AudioMuted", mute ? 1 : 0);
        PlayerPrefs.Save();
        SetAudio();
    }

    private void SetAudio()
    {
        AudioListener.pause = mute;
        foreach (var but in audioButtonsImage)
        {
            // Icons and labels show the action a press will take: when muted, the button shows the
            // working sprite and "Set on".
            but.sprite = mute ? workingSprite : muteSprite;
        }
        foreach (var but in audioButtonsText)
        {
            but.text = mute ? "Set on" : "Set off";
        }
    }

    private IEnumerator MuteTrains()
    {
        float timeSinceStart = 0f;
        // Rescans every 0.5 s, ten passes in all, so train sources spawned during the window are
        // turned down too.
        while (timeSinceStart < 5f)
        {
            AudioSource[] audioSources = FindObjectsOfType<AudioSource>();
            foreach (var item in audioSources)
            {
                if(item.gameObject.name.Equals("train_tank")){
                    item.volume = 0.02f ;
                }
            }
            yield return new WaitForSeconds(0.5f);
            timeSinceStart += 0.5f;
        }
    }

    public void ShutdownTrains(){
        StartCoroutine(MuteTrains());
    }

}

/*
 * Plays a random radio voice clip with on-screen text while pausing the regular audio, and tells
 * GameController when the clip ends.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class radioScript : MonoBehaviour
{
    public List<AudioClip> radioSounds;

    private float radioSoundDuration;
    private float radioSoundStartTime;

    private GameController controller;

    private AudioSource audioSource; //used ONLY for radio voice
    public AudioSource regularAudioSource;

    public Text radioTextActual;
    public Text radioTextShadow;
    public GameObject textCanvas;

    private void Start()
    {
        audioSource = GetComponent<AudioSource>();
        controller = GameObject.FindWithTag("GameController").GetComponent<GameController>();

        textCanvas.SetActive(false);
    }

    private void Update()
    {
        // Polls every frame; FinishRadioMessage moves the controller to RadioDone, so this fires
        // once per message.
        if(controller.currentGameState == GameState.RadioPlaying && !audioSource.isPlaying)
        {
            FinishRadioMessage();
        }
    }

    public void PlayRadioMessage(string radioText)
    {
        // Pause rather than Stop, so UnPause in FinishRadioMessage resumes the regular audio where
        // it left off.
        regularAudioSource.Pause();

        textCanvas.SetActive(true);

        radioSoundStartTime = Time.time;
       
        audioSource.PlayOneShot(GetRandomRadioClip());

        radioTextActual.text = radioText;
        radioTextShadow.text = radioText;

    }

    public void FinishRadioMessage()
    {

        textCanvas.SetActive(false);
        controller.RadioMessageDone();

        regularAudioSource.UnPause();
    }

    private AudioClip GetRandomRadioClip()
    {
        if (radioSounds.Count > 0)
        {
            // The integer range excludes its upper bound, so every index of radioSounds can be
            // drawn.
            int rnd = Random.Range(0, radioSounds.Count);
            return radioSounds[rnd];

        }
        else
        {
            Debug.LogWarning("No Radio sounds!");

            return null;

        }
    }

}

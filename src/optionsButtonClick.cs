/*
 * Passes a mouse click on this button's collider to GameController as its buttonNumber, but only
 * while options wait for a click; in any other state it plays the error sound.
 */
using UnityEngine;

public class optionsButtonClick : MonoBehaviour
{
    public string buttonNumber;

    private AudioSource audioSource;
    public AudioClip clickSound, errorClickSound;

    private GameController controller;
    private bool didTest = false;

    public objectEvent loadedEvt;

    // Start is called before the first frame update
    void Start()
    {
        // Clicks play through the AudioSource on the object tagged Player, not on the button.
        audioSource = GameObject.FindWithTag("Player").GetComponent<AudioSource>();
        controller = GameObject.FindWithTag("GameController").GetComponent<GameController>();
    }

    private void OnMouseDown()
    {
        print("button cliked");
        if(controller.currentGameState == GameState.WaitingForClick)
        {
            audioSource.PlayOneShot(clickSound,1);
            controller.ChoseOption(buttonNumber);
        }
        else
            audioSource.PlayOneShot(errorClickSound);

    }
}

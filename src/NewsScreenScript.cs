/*
 * Shows a random news line on the ticker every few seconds, and when GameController sends mail it
 * shows the text and plays a sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewsScreenScript : MonoBehaviour
{
    private GameController controller;
    public Text tickerTextActual;
    public Text mailTextActual;

    private AudioSource audioSource;
    public AudioClip mailSound;

    string currentNewsText;
    /// <summary>
    /// Starting at -100 puts the first Update past the 5 second window, so a headline appears at
    /// once; after that it changes every textShowDuration seconds.
    /// </summary>
    float currentTextStartTime=-100;
    float textShowDuration=5.0f;
    // Start is called before the first frame update
    void Start()
    {
        controller = GameObject.FindWithTag("GameController").GetComponent<GameController>();

        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if(Time.time > (currentTextStartTime + textShowDuration))
        {
            currentTextStartTime = Time.time;

            string newsText = controller.xmlReader.GetRandomNewsText();
            SetTickerText(newsText);
        }
    }

    void SetTickerText(string text)
    {
        tickerTextActual.text = "News: " + text;
    }

    public void NewMail(string mailText, string optionNr)
    {
        mailTextActual.text = mailText;

        audioSource.PlayOneShot(mailSound);
    }
}

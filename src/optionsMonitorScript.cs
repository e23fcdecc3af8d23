/*
 * Switches a monitor between showing option text, a logo or nothing; each method leaves at most
 * one of the two active, and SetText also plays a sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class optionsMonitorScript : MonoBehaviour
{
    public Text optionTextActual;
    public GameObject logoObj;
    public AudioClip newTextSound;
    AudioSource audioSource;
    // Start is called before the first frame update
    void Start()
    {
        // Taken from this GameObject; SetText needs it, so Start must run before SetText is
        // called.
        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetText(string optionText)
    {
        optionTextActual.gameObject.SetActive(true);
        logoObj.SetActive(false);
        optionTextActual.text = optionText;
        audioSource.PlayOneShot(newTextSound);
    }
    public void SetLogo()
    {
        optionTextActual.gameObject.SetActive(false);
        logoObj.SetActive(true);
    }
    public void SetNone()
    {
        optionTextActual.gameObject.SetActive(false);
        logoObj.SetActive(false);
    }
}

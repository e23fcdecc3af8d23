/*
 * Runs each round as a timed state machine. It picks an unused object, spawns it in the tube,
 * shows three shuffled options, waits for a button click, plays the radio reaction, then sends the
 * matching mail while the next object is queued. Update reads currentGameState each frame and runs
 * any delayed action whose wait has passed. Each delayed action has one pending flag, start time
 * and wait time, so scheduling it again replaces the earlier request. The buttons call ChoseOption
 * and radioScript calls RadioMessageDone, and these two entry points move the state forward.
 */
using System.Collections.Generic;
using UnityEngine;

public enum GameState
{
    /// <summary>
    /// States occur in this order: Start, WaitingForObject, NewObject, WaitingForClick,
    /// ClickedButton, RadioPlaying, RadioDone, then WaitingForObject again.
    /// </summary>
    Start,NewObject,WaitingForClick, ClickedButton, RadioPlaying, RadioDone,WaitingForObject
}


public class GameController : MonoBehaviour
{
    public GameState currentGameState;
    private int objectsPlayed;
    public xmlReaderScript xmlReader;
    public optionsMonitorScript option1Monitor, option2Monitor, option3Monitor;
    public radioScript radio;
    public PneumaticTubulatorScript tube;
    public NewsScreenScript newsScreen;
    [SerializeField] public objectEvent currentEvt;
    /// <summary>
    /// Each delayed action has a pending flag plus a start time, wait time and payload below;
    /// Update clears the flag before running the action so it fires once.
    /// </summary>
    private bool doingDelayedNewObject;
    private bool doingDelayedPlayRadio;
    private bool doingDelayedShowOptions;
    private bool doingDelayedMail;
    private float delayedNewObjectStartTime, delayedPlayRadioStartTime, delayedShowOptionsStartTime, delayedMailStartTime;
    private float delayedNewObjectWaitTime, delayedPlayRadioWaitTime, delayedShowOptionsWaitTime, delayedMailWaitTime;
    private string delayedNewObjectName, delayedPlayRadioText, delayedMailText, delayedMailOptionNr;

    private int objectsPerRound=5;
    /// <summary>
    /// Names already handed out by GetRandomNewObjectName, so the same object is not picked twice
    /// while this component lives.
    /// </summary>
    public List<string> usedObjectsNames = new List<string>();

    private string chosenOption = "1";
    /// <summary>
    /// Map each physical button to the option id shown on it; ShowOptions fills them and
    /// ChoseOption reads them, so a click resolves against the shuffle made for the current object.
    /// </summary>
    private string button1AssignedOptionId = "1", button2AssignedOptionId = "2", button3AssignedOptionId = "3";

    // Start is called before the first frame update
    void Start()
    {
        // Replaces any Inspector value with the xmlReaderScript on this same GameObject.
        xmlReader = GetComponent<xmlReaderScript>();

        option1Monitor.SetNone();
        option2Monitor.SetNone();
        option3Monitor.SetNone();
    }

    // Update is called once per frame
    void Update()
    {
        // Start lasts only one frame, because InitNewObjectDelayed switches to WaitingForObject;
        // the first object arrives two seconds in.
        if (currentGameState == GameState.Start)
        {
            InitNewObjectDelayed(GetRandomNewObjectName(),2.0f);
        }

        // The pending-flag check stops rescheduling while an object is already queued, and
        // InitNewObjectDelayed also leaves RadioDone, so this runs once per round.
        if(currentGameState == GameState.RadioDone && !doingDelayedNewObject)
        {
            // The integer overload has an exclusive upper bound, so the wait is 2, 3 or 4 seconds,
            // unlike the float ranges used elsewhere.
            float randomWaitTime = Random.Range(2, 5);

            InitNewObjectDelayed(GetRandomNewObjectName(),randomWaitTime);
        }

        //DELAYED STUFF
        if(doingDelayedNewObject && (Time.time > delayedNewObjectStartTime + delayedNewObjectWaitTime))
        {
            // The comparison is strict: with a 2 s wait started at 10.0, the object spawns on the
            // first frame after 12.0.
            doingDelayedNewObject = false;
            InitNewObject(delayedNewObjectName);
        }

        if (doingDelayedPlayRadio && (Time.time > delayedPlayRadioStartTime + delayedPlayRadioWaitTime))
        {
            doingDelayedPlayRadio = false;
            PlayRadio(delayedPlayRadioText);
        }

        if (doingDelayedShowOptions && (Time.time > delayedShowOptionsStartTime + delayedShowOptionsWaitTime))
        {
            doingDelayedShowOptions = false;
            ShowOptions();
        }

        if (doingDelayedMail && (Time.time > delayedMailStartTime + delayedMailWaitTime))
        {
            doingDelayedMail = false;
            SendMail();
        }
    }


    /// <summary>
    /// Sets WaitingForObject when scheduling, not when spawning, so the Start and RadioDone
    /// branches in Update stop firing during the delay.
    /// </summary>
    private void InitNewObjectDelayed(string objName, float delay)
    {
        currentGameState = GameState.WaitingForObject;
        doingDelayedNewObject = true;
        delayedNewObjectStartTime = Time.time;
        delayedNewObjectWaitTime = delay;
        delayedNewObjectName = objName;
    }

    private void PlayRadioDelayed(string radioText, float delay)
    {
        doingDelayedPlayRadio = true;
        delayedPlayRadioStartTime = Time.time;
        delayedPlayRadioWaitTime = delay;
        delayedPlayRadioText = radioText;
    }

    private void InitShowOptionsDelayed( float delay)
    {
        doingDelayedShowOptions = true;
        delayedShowOptionsStartTime = Time.time;
        delayedShowOptionsWaitTime = delay;
    }

    /// <summary>
    /// Resolves the mail text now rather than at send time, because the next InitNewObject can
    /// replace currentEvt before this timer ends. An optionNr outside 1 to 3 leaves the placeholder
    /// text.
    /// </summary>
    private void InitSendMailDelayed(float delay, string optionNr)
    {
        doingDelayedMail = true;
        delayedMailStartTime = Time.time;
        delayedMailWaitTime = delay;
        delayedMailOptionNr = optionNr;
        string mailText = "MISSING FROM Init";

        if (optionNr == "1")
        {
            mailText = currentEvt.option1.mailText;
        }

        if (optionNr == "2")
        {
            mailText = currentEvt.option2.mailText;
        }

        if (optionNr == "3")
        {
            mailText = currentEvt.option3.mailText;
        }

        delayedMailText = mailText;
    }



    private void InitNewObject(string objectName)
    {
        print("init obj: " + objectName);
        // Loads this object's three options from the XML; the asset name in the result selects the
        // prefab spawned next.
        currentEvt = xmlReader.GetOptionsForObject(objectName);

        tube.SpawnNewItem(currentEvt.objectAssetName);

        // Options appear 2 to 4.5 seconds after the item arrives; until then the state is
        // NewObject, so clicks only play the error sound.
        float randomWaitTime = Random.Range(2.0f, 4.5f);
        InitShowOptionsDelayed( randomWaitTime);

        objectsPlayed++;
        currentGameState = GameState.NewObject;

    }

    /// <summary>
    /// Shuffles the three options across the three monitors and records which option id each button
    /// now carries.
    /// </summary>
    private void ShowOptions()
    {
        currentGameState = GameState.WaitingForClick;
        // Random.Range(1, 4) on ints yields 1, 2 or 3.
        int assignedButton1 = Random.Range(1, 4);
        int assignedButton2 = Random.Range(1, 4);
        int assignedButton3 = Random.Range(1, 4);

        // Rerolls until the values differ, and the next loop does the same against both, leaving
        // button 3 with the one id left. Example: button 1 gets 2, button 2 rerolls to 3, and
        // button 3 rerolls until it hits 1.
        while (assignedButton2 == assignedButton1)
        {
            assignedButton2 = Random.Range(1, 4);

        }

        while (assignedButton3 == assignedButton1 || assignedButton3 == assignedButton2)
        {
            assignedButton3 = Random.Range(1, 4);

        }


        switch (assignedButton1)
        {
            case 1:
                button1AssignedOptionId = "1";
                option1Monitor.SetText(currentEvt.option1.optionText);
                break;
            case 2:
                button1AssignedOptionId = "2";
                option1Monitor.SetText(currentEvt.option2.optionText);
                break;
            case 3:
                button1AssignedOptionId = "3";
                option1Monitor.SetText(currentEvt.option3.optionText);
                break;
            default:
                button1AssignedOptionId = "1";
                option1Monitor.SetText(currentEvt.option1.optionText);
                break;
        }

        switch (assignedButton2)
        {
            case 1:
                button2AssignedOptionId = "1";
                option2Monitor.SetText(currentEvt.option1.optionText);
                break;
            case 2:
                button2AssignedOptionId = "2";
                option2Monitor.SetText(currentEvt.option2.optionText);
                break;
            case 3:
                button2AssignedOptionId = "3";
                option2Monitor.SetText(currentEvt.option3.optionText);
                break;
            default:
                button2AssignedOptionId = "1";
                option2Monitor.SetText(currentEvt.option1.optionText);
                break;
        }

        switch (assignedButton3)
        {
            case 1:
                button3AssignedOptionId ="1";
                option3Monitor.SetText(currentEvt.option1.optionText);
                break;
            case 2:
                button3AssignedOptionId = "2";
                option3Monitor.SetText(currentEvt.option2.optionText);
                break;
            case 3:
                button3AssignedOptionId = "3";
                option3Monitor.SetText(currentEvt.option3.optionText);
                break;
            default:
                button3AssignedOptionId = "1";
                option3Monitor.SetText(currentEvt.option1.optionText);
                break;
        }
    }

    private void SendMail()
    {
        newsScreen.NewMail(delayedMailText, delayedMailOptionNr);
    }

    /// <summary>
    /// Receives the button's own number, not an option id; the number goes through the shuffle from
    /// ShowOptions before the radio text is chosen.
    /// </summary>
    public void ChoseOption(string optionId)
    {
        currentGameState =  GameState.ClickedButton;


        string radioMessage = string.Empty;
        // A number other than 1 to 3 leaves chosenOption as NONE and the radio message empty, and
        // that NONE is later passed on to InitSendMailDelayed.
        chosenOption = "NONE";

        switch (optionId)
        {
            case "1":
                chosenOption = button1AssignedOptionId;
                break;
            case "2":
                chosenOption = button2AssignedOptionId;
                break;
            case "3":
                chosenOption = button3AssignedOptionId;
                break;
        }

        switch(chosenOption)
        {
            case "1":
                radioMessage = currentEvt.option1.radioText;
                break;
            case "2":
                radioMessage = currentEvt.option2.radioText;
                break;
            case "3":
                radioMessage = currentEvt.option3.radioText;
                break;
        }

        option1Monitor.SetLogo();
        option2Monitor.SetLogo();
        option3Monitor.SetLogo();

        // The radio reply starts 2 to 4.5 seconds after the click; the state stays ClickedButton
        // until then, so further clicks get the error sound.
        float randomWaitTime = Random.Range(2.0f, 4.5f);
        PlayRadioDelayed(radioMessage, randomWaitTime);
    }

    /// <summary>
    /// Called by radioScript once its voice clip stops; schedules the mail for the option chosen in
    /// ChoseOption.
    /// </summary>
    public void RadioMessageDone()
    {
        print("radio done");

        currentGameState = GameState.RadioDone; //-> new object is spawned from Update()

        float randomWaitTime = Random.Range(2.0f, 4.5f);
        InitSendMailDelayed(randomWaitTime, chosenOption);
    }

    /// <summary>
    /// radioScript's Update finishes the message once the state is RadioPlaying and its clip is no
    /// longer playing.
    /// </summary>
    private void PlayRadio(string radioText)
    {
        radio.PlayRadioMessage(radioText);
        currentGameState = GameState.RadioPlaying;
    }


    /// <summary>
    /// Draws random names from the XML up to 1000 times and returns the first one not used yet,
    /// recording it. If every draw hits a used name it returns the text ALL WERE USED instead.
    /// </summary>
    private string GetRandomNewObjectName()
    {
        string objName = "NONE";
        for (int i = 0; i < 1000; i++)
        {
            objName = xmlReader.GetRandomObjectName();
            if (!usedObjectsNames.Contains(objName))
            {
                usedObjectsNames.Add(objName);

                return objName;
            }

        }

        return "ALL WERE USED";

    }

}

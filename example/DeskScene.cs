using System.Collections.Generic;
using System.Linq;
using System.Xml;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the desk scene as the inspector set it up, with every public field that the scripts
/// read. Art and sounds are blank placeholders.
/// </summary>
public static class DeskScene
{
    public const string sceneName = "Desk";

    /// <summary>
    /// Hands the builder to SceneManager, puts the mouse at the middle of the screen and plays the
    /// first frame, which loads the scene.
    /// </summary>
    public static void Open()
    {
        SceneManager.AddScene(sceneName, Build);
        SceneManager.LoadScene(sceneName);
        // This is set before the first frame, so any script that reads the mouse sees the screen
        // centre in its first Update rather than the default zero vector.
        Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        // LoadScene only records the name. This frame's LoadPending runs Build and then the new
        // scripts' Start and Update, so the scene is live when Open returns.
        PlayerLoop.PlayFrame();
    }

    /// <summary>
    /// Runs on an object list that LoadPending has just cleared, so each load, a restart included,
    /// makes new objects and leaves earlier references stale.
    /// </summary>
    public static void Build()
    {
        GameObject controllerObj = new GameObject("GameController") { tag = "GameController" };
        GameController controller = controllerObj.AddComponent<GameController>();
        controllerObj.AddComponent<xmlReaderScript>();

        controller.option1Monitor = Monitor(1);
        controller.option2Monitor = Monitor(2);
        controller.option3Monitor = Monitor(3);

        for (int i = 1; i <= 3; i++)
        {
            // Program and the tests reach the buttons by the names "Button 1" to "Button 3"
            // through GameObject.Find. buttonNumber gets the same digit as a string.
            optionsButtonClick button = new GameObject("Button " + i).AddComponent<optionsButtonClick>();
            button.buttonNumber = i.ToString();
            button.clickSound = Clip("click", 0.2f);
            button.errorClickSound = Clip("error", 0.3f);
        }

        GameObject camera = new GameObject("Camera") { tag = "Player" };
        camera.AddComponent<playerMove>();
        camera.AddComponent<AudioSource>();

        AudioSource music = new GameObject("Music").AddComponent<AudioSource>();
        // The source is looped, so Play sets no end time and it reports playing until paused. The
        // same source is handed to the radio as regularAudioSource below.
        music.clip = Clip("music", 180);
        music.loop = true;
        music.Play();

        radioScript radio = new GameObject("Radio").AddComponent<radioScript>();
        radio.gameObject.AddComponent<AudioSource>();
        radio.radioSounds = new List<AudioClip> { Clip("voice 1", 3), Clip("voice 2", 4) };
        radio.textCanvas = new GameObject("Radio Canvas");
        radio.radioTextActual = new GameObject("Radio Subtitle").AddComponent<Text>();
        radio.radioTextShadow = new GameObject("Radio Subtitle Shadow").AddComponent<Text>();
        radio.regularAudioSource = music;
        controller.radio = radio;

        PneumaticTubulatorScript tube = new GameObject("Tube").AddComponent<PneumaticTubulatorScript>();
        tube.gameObject.AddComponent<AudioSource>();
        tube.spawnPosition = new GameObject("Spawn Point");
        tube.spawnPosition.transform.position = new Vector3(0, 1, 0.5f);
        tube.newItemSound = Clip("tube", 1);
        tube.objContainer = new GameObject("Objects").AddComponent<objectsContainerScript>();
        XmlDocument objectsXml = new XmlDocument();
        // When no ObjectsXml file sits in the Resources folder beside the program, Load gives null
        // and the .text read throws, so the scene cannot be built without that file.
        objectsXml.LoadXml(((TextAsset)Resources.Load("ObjectsXml")).text);
        // Makes one empty placeholder per child of the root, named by its objAssetName attribute.
        // Cast throws if the root has a non-element child such as a comment, and an element
        // without the attribute gives a placeholder named "".
        tube.objContainer.objects = objectsXml.DocumentElement.ChildNodes.Cast<XmlElement>()
            .Select(obj => new GameObject(obj.GetAttribute("objAssetName"))).ToList();
        controller.tube = tube;

        NewsScreenScript newsScreen = new GameObject("News Screen").AddComponent<NewsScreenScript>();
        newsScreen.gameObject.AddComponent<AudioSource>();
        newsScreen.tickerTextActual = new GameObject("Ticker").AddComponent<Text>();
        newsScreen.mailTextActual = new GameObject("Mail").AddComponent<Text>();
        newsScreen.mailSound = Clip("mail", 1);
        controller.newsScreen = newsScreen;
    }

    /// <summary>
    /// What a monitor shows: its text, LOGO, or nothing.
    /// </summary>
    public static string Shows(optionsMonitorScript monitor)
    {
        if (monitor.optionTextActual.gameObject.activeSelf)
            return monitor.optionTextActual.text;
        return monitor.logoObj.activeSelf ? "LOGO" : "";
    }

    /// <summary>
    /// The copy of a placeholder that the tube spawned, or null.
    /// </summary>
    public static GameObject ItemOnTube(GameController controller)
    {
        // Spawned copies carry their placeholder's name plus "(Clone)", so a placeholder "X" is
        // matched by an active "X(Clone)". The first placeholder in list order that has a copy
        // wins. A destroyed copy has left the scene list and is not found.
        return controller.tube.objContainer.objects.Select(obj => GameObject.Find(obj.name + "(Clone)")).FirstOrDefault(item => item != null);
    }

    static optionsMonitorScript Monitor(int number)
    {
        optionsMonitorScript monitor = new GameObject("Monitor " + number).AddComponent<optionsMonitorScript>();
        monitor.gameObject.AddComponent<AudioSource>();
        monitor.optionTextActual = new GameObject("Monitor " + number + " Text").AddComponent<Text>();
        monitor.logoObj = new GameObject("Monitor " + number + " Logo");
        monitor.newTextSound = Clip("text", 0.5f);
        return monitor;
    }

    static AudioClip Clip(string name, float seconds)
    {
        return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
    }
}

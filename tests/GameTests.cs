using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each thing the game does, each through the desk scene as the start builds it,
/// played frame by frame. The engine stand-in is one static world, so the tests of this one class
/// run in turn.
/// </summary>
public class GameTests
{
    static readonly XElement objectsXml = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "ObjectsXml.xml")).Root;

    static GameController NewGame()
    {
        // The Escape test sets this false, and a later Play would then run no frames, so it is
        // reset before every new game.
        PlayerLoop.running = true;
        // Open overwrites the same builder entry, and the load clears every object, so each test
        // starts on a fresh scene.
        DeskScene.Open();
        return GameObject.FindWithTag("GameController").GetComponent<GameController>();
    }

    static void PlayUntil(Func<bool> done, float seconds)
    {
        // Checks the condition before each frame, for at most seconds times 60 frames; 5 seconds
        // allows 300 frames.
        for (int i = 0; i < seconds * 60 && !done(); i++)
            PlayerLoop.PlayFrame();
        Assert.True(done());
    }

    static void Click(int button)
    {
        GameObject.Find("Button " + button).SendMessage("OnMouseDown");
    }

    static optionsMonitorScript[] Monitors(GameController controller)
    {
        return new[] { controller.option1Monitor, controller.option2Monitor, controller.option3Monitor };
    }

    /// <summary>
    /// The option of ObjectsXml whose OptionText is that text.
    /// </summary>
    static XElement Option(string optionText)
    {
        // Single throws when no option or more than one has that text, so tests using this need
        // option texts that are unique in the file.
        return objectsXml.Descendants("OptionText").Single(text => text.Value == optionText).Parent;
    }

    [Fact]
    public void ARoundBeginsWithAnObjectOnTheTube()
    {
        GameController controller = NewGame();
        // Together with the next Play, this places the first spawn between about 1.9 and 2.1 s
        // after the scene opens.
        PlayerLoop.Play(1.9f);
        Assert.Null(DeskScene.ItemOnTube(controller));

        PlayerLoop.Play(0.2f);
        string first = DeskScene.ItemOnTube(controller).name;
        Assert.Contains(objectsXml.Elements(), obj => obj.Attribute("objAssetName").Value + "(Clone)" == first);

        PlayUntil(() => controller.currentGameState == GameState.WaitingForClick, 5);
        Click(1);
        PlayUntil(() => DeskScene.ItemOnTube(controller)?.name != first, 20);
        Assert.Null(GameObject.Find(first));
        Assert.NotNull(DeskScene.ItemOnTube(controller));
    }

    [Fact]
    public void TheMonitorsShowTheThreeOptionsOfTheObject()
    {
        GameController controller = NewGame();
        PlayUntil(() => controller.currentGameState == GameState.WaitingForClick, 7);

        XElement obj = objectsXml.Elements().Single(o => o.Attribute("objAssetName").Value + "(Clone)" == DeskScene.ItemOnTube(controller).name);
        Assert.Equal(obj.Descendants("OptionText").Select(text => text.Value).OrderBy(text => text),
            Monitors(controller).Select(DeskScene.Shows).OrderBy(text => text));
    }

    [Fact]
    public void AClickPicksTheOptionThatItsMonitorShowed()
    {
        GameController controller = NewGame();
        // A click while the object is still arriving must leave the state unchanged.
        PlayUntil(() => controller.currentGameState == GameState.NewObject, 3);
        Click(2);
        Assert.Equal(GameState.NewObject, controller.currentGameState);

        PlayUntil(() => controller.currentGameState == GameState.WaitingForClick, 5);
        // The chosen option is looked up while the monitor still shows its text, because a valid
        // click switches every monitor to the logo at once.
        XElement shown = Option(DeskScene.Shows(controller.option2Monitor));
        Click(2);
        Assert.All(Monitors(controller), monitor => Assert.Equal("LOGO", DeskScene.Shows(monitor)));

        PlayUntil(() => controller.currentGameState == GameState.RadioPlaying, 5);
        Assert.Equal(shown.Element("RadioText").Value, controller.radio.radioTextActual.text);
    }

    [Fact]
    public void TheRadioPausesTheMusicWhileItsVoicePlays()
    {
        GameController controller = NewGame();
        PlayUntil(() => controller.currentGameState == GameState.WaitingForClick, 7);
        Click(3);
        PlayUntil(() => controller.currentGameState == GameState.RadioPlaying, 5);
        Assert.False(controller.radio.regularAudioSource.isPlaying);
        Assert.True(controller.radio.textCanvas.activeSelf);
        Assert.Equal(controller.radio.radioTextActual.text, controller.radio.radioTextShadow.text);

        PlayUntil(() => controller.currentGameState != GameState.RadioPlaying, 5);
        Assert.Equal(GameState.RadioDone, controller.currentGameState);
        Assert.False(controller.radio.textCanvas.activeSelf);
        Assert.True(controller.radio.regularAudioSource.isPlaying);
    }

    [Fact]
    public void TheMailOfTheChosenOptionFollowsTheRadio()
    {
        GameController controller = NewGame();
        PlayUntil(() => controller.currentGameState == GameState.WaitingForClick, 7);
        XElement shown = Option(DeskScene.Shows(controller.option1Monitor));
        Click(1);
        PlayUntil(() => controller.currentGameState == GameState.RadioDone, 10);
        Assert.Null(controller.newsScreen.mailTextActual.text);

        PlayUntil(() => controller.newsScreen.mailTextActual.text != null, 5);
        Assert.Equal(shown.Element("MailText").Value, controller.newsScreen.mailTextActual.text);
    }

    [Fact]
    public void TheTickerShowsAHeadlineEveryFiveSeconds()
    {
        GameController controller = NewGame();
        XElement news = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "NewstickkerXml.xml")).Root;
        Assert.Contains(news.Elements(), headline => "News: " + headline.Value == controller.newsScreen.tickerTextActual.text);

        // Blanking the ticker makes the next headline visible: it must stay blank after 4.9 s and
        // change by 5.1 s.
        controller.newsScreen.tickerTextActual.text = "";
        PlayerLoop.Play(4.9f);
        Assert.Equal("", controller.newsScreen.tickerTextActual.text);
        PlayerLoop.Play(0.2f);
        Assert.StartsWith("News: ", controller.newsScreen.tickerTextActual.text);
    }

    [Fact]
    public void NoObjectComesTwice()
    {
        GameController controller = NewGame();
        List<string> arrived = new List<string>();
        // Plays 150 × 60 = 9000 frames, or 150 s, and clicks button 1 whenever a choice is
        // awaited. It records each clone name that differs from the last one recorded, then
        // expects every object exactly once and an empty tube at the end.
        for (int frame = 0; frame < 150 * 60; frame++)
        {
            PlayerLoop.PlayFrame();
            string item = DeskScene.ItemOnTube(controller)?.name;
            if (item != null && item != arrived.LastOrDefault())
                arrived.Add(item);
            if (controller.currentGameState == GameState.WaitingForClick)
                Click(1);
        }

        Assert.Equal(objectsXml.Elements().Count(), arrived.Count);
        Assert.Equal(arrived.Count, arrived.Distinct().Count());
        Assert.Null(DeskScene.ItemOnTube(controller));
    }

    [Fact]
    public void TheMouseAtAnEdgeTurnsTheViewWithinItsBounds()
    {
        NewGame();
        Transform view = GameObject.FindWithTag("Player").transform;
        Input.mousePosition = new Vector3(Screen.width, Screen.height / 2, 0);
        PlayerLoop.Play(1);
        // The test expects yaw 160 after a second at the right edge, 100 after two seconds at the
        // left, and pitch -30 after a second at the top; its name calls these the view's bounds.
        Assert.Equal(160, view.eulerAngles.y);

        Input.mousePosition = new Vector3(0, Screen.height / 2, 0);
        PlayerLoop.Play(2);
        Assert.Equal(100, view.eulerAngles.y);

        Input.mousePosition = new Vector3(Screen.width / 2, Screen.height, 0);
        PlayerLoop.Play(1);
        Assert.Equal(-30, view.eulerAngles.x);
    }

    [Fact]
    public void F5StartsTheGameAnewAndEscapeQuits()
    {
        GameController controller = NewGame();
        PlayUntil(() => controller.currentGameState == GameState.NewObject, 3);

        // The reload happens inside the played frames, so the controller found afterwards is a new
        // object, back in WaitingForObject with an empty tube.
        Input.PressKey(KeyCode.F5);
        PlayerLoop.Play(0.5f);
        GameController restarted = GameObject.FindWithTag("GameController").GetComponent<GameController>();
        Assert.NotSame(controller, restarted);
        Assert.Equal(GameState.WaitingForObject, restarted.currentGameState);
        Assert.Null(DeskScene.ItemOnTube(restarted));

        Input.PressKey(KeyCode.Escape);
        PlayerLoop.PlayFrame();
        Assert.False(PlayerLoop.running);
    }

    [Fact]
    public void UnknownNamesFindNothing()
    {
        GameController controller = NewGame();
        // An unknown name still gives an event filled with DEFAULT and MISSING TEXT, while the
        // container gives null.
        objectEvent evt = controller.xmlReader.GetOptionsForObject("no such object");
        Assert.Equal("DEFAULT", evt.objectAssetName);
        Assert.Equal("MISSING TEXT", evt.option1.optionText);
        Assert.Equal("MISSING TEXT", evt.option3.mailText);

        Assert.Null(controller.tube.objContainer.GetObject("no such object"));
    }
}

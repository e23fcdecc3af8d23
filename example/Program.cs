/*
 * Opens the scene and then reads one command per line until input ends or the game quits, which
 * clears PlayerLoop.running. The click and mouse commands play no frame, so their effect shows
 * only as far as it is immediate. The key command plays one frame and wait plays many. Any bad
 * command prints the help line and skips the screen dump.
 */
using System;
using System.Globalization;
using UnityEngine;

// Does the engine's part: loads the desk scene, plays its frames and takes the player's input, one
// command a line. After each command it prints what the screen shows.
DeskScene.Open();
ShowScreen();

string line;
while (PlayerLoop.running && (line = Console.ReadLine()) != null)
{
    // An empty line leaves no words, so words[0] throws and the catch prints the help line. An
    // unknown button number gives a null from Find, which ends the same way.
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    try
    {
        switch (words[0])
        {
            case "click":
                GameObject.Find("Button " + words[1]).SendMessage("OnMouseDown");
                break;
            case "mouse":
                Input.mousePosition = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0);
                break;
            case "key":
                // The key is only queued. The frame played next sees it in GetKeyDown and clears
                // it at its end.
                Input.PressKey(Enum.Parse<KeyCode>(words[1]));
                PlayerLoop.PlayFrame();
                break;
            case "wait":
                // Plays the rounded number of frames, so "wait 0.5" plays 30 frames at 60 per
                // second, or fewer if the game quits.
                PlayerLoop.Play(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            default:
                throw new FormatException();
        }
    }
    catch (Exception)
    {
        Console.WriteLine("commands: click N, mouse X Y, key F5, key Escape, wait S");
        continue;
    }
    ShowScreen();
}

static void ShowScreen()
{
    // The controller is looked up again on each call because F5 rebuilds the scene with new
    // objects.
    GameController controller = GameObject.FindWithTag("GameController").GetComponent<GameController>();
    Console.WriteLine("---- time " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " s");
    Console.WriteLine("ticker: " + controller.newsScreen.tickerTextActual.text);
    Console.WriteLine("monitor 1: " + DeskScene.Shows(controller.option1Monitor));
    Console.WriteLine("monitor 2: " + DeskScene.Shows(controller.option2Monitor));
    Console.WriteLine("monitor 3: " + DeskScene.Shows(controller.option3Monitor));
    if (controller.radio.textCanvas.activeSelf)
        Console.WriteLine("radio: " + controller.radio.radioTextActual.text);
    Console.WriteLine("music: " + (controller.radio.regularAudioSource.isPlaying ? "playing" : "paused"));
    Console.WriteLine("mail: " + controller.newsScreen.mailTextActual.text);
    Console.WriteLine("tube: " + DeskScene.ItemOnTube(controller)?.name);
    Vector3 view = GameObject.FindWithTag("Player").transform.eulerAngles;
    Console.WriteLine("view: yaw " + view.y + ", pitch " + view.x);
}

// Does the engine's part: builds each scene when it loads, plays the frames and reads the
// joysticks from typed commands, one a line, '#' starting a comment.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Vehicles.Car;

// Parsing and printing use the invariant culture, so "wait 0.5" reads as half a second and Status
// prints dots whatever the machine's locale.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
bool quit = false;
Application.quitting += () => quit = true;
SceneManager.sceneLoaded += scene => Scenes.Load(scene.buildIndex);
// LoadScene only records the index; the zero-length Step below ends by loading scene 0, and the
// sceneLoaded handler subscribed just above then lets Scenes build the opening screen.
SceneManager.LoadScene(0);
Engine.Step(0);

string line;
while (!quit && (line = Console.ReadLine()) != null)
{
    // Text after '#' is dropped and runs of spaces collapse, so "axis Joy01_A 1  # press A" gives
    // three words.
    string[] words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    // A wrong word count or an unparsable number falls through to default.
    switch (words[0], words.Length)
    {
        case ("joysticks", 2) when int.TryParse(words[1], out int count):
            Input.SetJoystickNames(Enumerable.Range(1, count).Select(i => "Joystick " + i).ToArray());
            break;
        case ("axis", 3) when float.TryParse(words[2], out float value):
            Input.SetAxis(words[1], value);
            break;
        case ("wait", 2) when float.TryParse(words[1], out float seconds):
            // Plays fixed 0.02 s frames, rounding the count and playing at least one: "wait 1"
            // plays 50 frames, "wait 0" plays 1.
            for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds / 0.02f)); i++) Engine.Step(0.02f);
            Console.WriteLine(Status());
            break;
        // Acts only while a MainMenu is in the scene and only for those three method names; the
        // message goes to every behaviour on the menu's object.
        case ("click", 2) when UnityEngine.Object.FindObjectOfType<MainMenu>() is MainMenu menu
                               && new[] { "StartGame", "ShowCredits", "QuitGame" }.Contains(words[1]):
            menu.gameObject.SendMessage(words[1]);
            break;
        default:
            Console.WriteLine("can't read: " + line);
            break;
    }
}

static string Status()
{
    int scene = SceneManager.GetActiveScene().buildIndex;
    string status = $"[{Scenes.Names[scene]} {Time.time:F2}s]";
    // Only the race scene, build index 2, adds the deal, slots, car, tiles, time, radio and flies.
    if (scene != 2) return status;
    var symbols = UnityEngine.Object.FindObjectOfType<AssignSymbol>();
    GameObject[][] slots = { new[] { symbols.p1Control1, symbols.p1Control2 }, new[] { symbols.p2Control1, symbols.p2Control2 },
                             new[] { symbols.p3Control1, symbols.p3Control2 }, new[] { symbols.p4Control1, symbols.p4Control2 } };
    var car = UnityEngine.Object.FindObjectOfType<CarController>();
    GameManager game = GameManager.instance;
    AudioSource[] radio = SoundManager.instance.gameObject.GetComponentsInChildren<AudioSource>();
    return status
        + " deal " + string.Join(" ", Scenes.Controls.Zip(ControlAssign.playerAssignments, (c, p) => $"{c}:P{p + 1}"))
        + " | slots " + string.Join(" ", slots.Select((s, p) => $"P{p + 1}[{Scenes.Slot(s[0])} {Scenes.Slot(s[1])}]"))
        + $" | car {car.CurrentSpeed:F1} at {car.transform.position}"
        + $" | tiles passed {game.targetTiles - game.tilesLeft()} left {game.tilesLeft()} built"
        + string.Concat(UnityEngine.Object.FindObjectsOfType<Chunk>().Select(c => $" ({c.ID.x},{c.ID.z})"))
        + $" | time left {game.timeLeft():F1} | radio {radio[0].clip.name} noise {radio[1].volume:F2} | flies {Scenes.FliesOnScreen().Length}";
}

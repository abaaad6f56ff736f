using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Car;

/// <summary>
/// Builds each scene in code, as its scene file would, with the game's own classes. Art and sound
/// are blank placeholders.
/// </summary>
public static class Scenes
{
    public static readonly string[] Names = { "opening", "menu", "race", "credits" };
    // The controls in the order of CarUserControl's I_ constants, each named as AssignSymbol's sprite field.
    public static readonly string[] Controls = { "steer", "accel", "gear", "navi", "horn", "wiper", "air", "slight", "door" };

    public static void Load(int buildIndex)
    {
        switch (buildIndex)
        {
            case 0: new GameObject("Opening screen").AddComponent<sceneChange>(); break;
            case 1: new GameObject("Main menu").AddComponent<MainMenu>(); break;
            case 2: Race(); break;
            case 3: new GameObject("Credits").AddComponent<sceneChange>(); break;
        }
    }

    // The car first, then the game manager, the radio, the road, the flies and the players' UI.
    public static void Race()
    {
        CarUserControl car = Car();
        var manager = new GameObject("GameManager").AddComponent<GameManager>();
        (manager.maxTime, manager.targetTiles, manager.playerUI) = (300, 20, PlayerUI());
        var radio = new GameObject("SoundManager").AddComponent<SoundManager>();
        radio.radioFiles = new[] { Clip("song 1", 30), Clip("song 2", 45), Clip("song 3", 20) };
        (radio.jingle, radio.whiteNoise) = (Clip("jingle", 8), Clip("white noise", 10));
        Road(car.gameObject);
        Flies();
    }

    // A straight street and a four-way crossroad, each a tile of 50 by 50 facing north.
    public static void Road(GameObject car)
    {
        var road = new GameObject("LevelGenerator").AddComponent<LevelGenerator>();
        road.car = car;
        road.StreetChunks = new List<Chunk> { Tile("Street", false) };
        road.CrossRoadChunks = new List<Chunk> { Tile("Crossroad", true) };
        Engine.Prefab(road.Checkpoint = Checkpoint());
    }

    static Chunk Tile(string name, bool crossroad)
    {
        var tile = new GameObject(name).AddComponent<Chunk>();
        (tile.isCrossroad, tile.northstreet, tile.southstreet) = (crossroad, true, true);
        (tile.eaststreet, tile.weststreet) = (crossroad, crossroad);
        Engine.Prefab(tile.gameObject);
        return tile;
    }

    // A trigger box across the road, whichever way the road runs.
    public static GameObject Checkpoint()
    {
        var checkpoint = new GameObject("Checkpoint");
        checkpoint.AddComponent<CheckpointCounter>();
        var box = checkpoint.AddComponent<BoxCollider>();
        (box.isTrigger, box.size) = (true, new Vector3(10, 2, 10));
        return checkpoint;
    }

    // What a player's slot shows: the sprite of its control, or "-" when hidden.
    public static string Slot(GameObject slot) => slot.GetComponent<Image>().enabled ? slot.GetComponent<Image>().sprite.name : "-";

    public static Transform[] FliesOnScreen() =>
        Object.FindObjectsOfType<Transform>().Where(t => t.gameObject.name.EndsWith("Fly(Clone)")).ToArray();

    public static FlyGenerator Flies()
    {
        var generator = new GameObject("FlyGenerator").AddComponent<FlyGenerator>();
        generator.flies = new[] { new GameObject("Fly"), new GameObject("Big Fly") };
        foreach (GameObject fly in generator.flies) Engine.Prefab(fly);
        return generator;
    }

    public static AudioClip Clip(string name, int seconds) => AudioClip.Create(name, 8000 * seconds, 1, 8000, false);

    public static CarUserControl Car()
    {
        var car = new GameObject("Car") { tag = "Player" };
        car.AddComponent<Rigidbody>();
        car.AddComponent<BoxCollider>().size = new Vector3(2, 1.5f, 4);
        var control = car.AddComponent<CarUserControl>();
        control.wiperAnimator = car.AddComponent<Animator>();
        car.AddComponent<AudioSource>().clip = Clip("crash", 1);
        car.AddComponent<CrashSfx>().carController = control.GetComponent<CarController>();
        var camera = new GameObject("Camera") { tag = "MainCamera" };
        camera.transform.parent = car.transform;
        camera.AddComponent<Camera>().orthographicSize = 5;
        camera.AddComponent<CameraHeightController>().carController = control.GetComponent<CarController>();
        return control;
    }

    // AssignSymbol with its eight slots, each an Image and an Animator, and a sprite for each control.
    public static GameObject PlayerUI()
    {
        var ui = new GameObject("PlayerUI");
        var symbols = ui.AddComponent<AssignSymbol>();
        symbols.nPlayers = 4;
        for (int player = 1; player <= 4; player++)
            for (int slot = 1; slot <= 2; slot++)
            {
                var image = new GameObject($"p{player}Control{slot}");
                image.transform.parent = ui.transform;
                image.AddComponent<Image>();
                image.AddComponent<Animator>();
                typeof(AssignSymbol).GetField(image.name).SetValue(symbols, image);
            }
        foreach (string control in Controls)
            typeof(AssignSymbol).GetField(control).SetValue(symbols, new Sprite { name = control });
        return ui;
    }
}

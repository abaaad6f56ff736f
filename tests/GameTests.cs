/*
 * Checks the road builder, checkpoints, tile street directions, radio, flies, menus, opening
 * screen and nav-mesh obstacles, each on objects made inside the test. TileAt finds road tiles by
 * exact world position, and tiles are 50 apart. Each check places objects, steps frames through
 * World, and then inspects the scene or the scene manager.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTests : World
{
    /// <summary>
    /// SingleOrDefault returns null for an empty cell and throws if two chunks share one, so
    /// duplicates fail any test that looks up that cell.
    /// </summary>
    static Chunk TileAt(float x, float z) =>
        UnityEngine.Object.FindObjectsOfType<Chunk>().SingleOrDefault(c => c.transform.position.x == x && c.transform.position.z == z);

    [Fact]
    public void RoadIsBuiltAheadAndRemovedBehind()
    {
        var car = new GameObject("Car");
        Scenes.Road(car);
        // After one frame the start tile and its neighbours at z = 50 and z = -50 exist, and no
        // other chunk does.
        Frames(1);
        Chunk start = TileAt(0, 0);
        Assert.True(start.ID == new Index2D(0, 0));
        Assert.NotNull(TileAt(0, 50));
        Assert.NotNull(TileAt(0, -50));
        Assert.Equal(3, UnityEngine.Object.FindObjectsOfType<Chunk>().Length);

        // Moving the car to z = 30 must shift the road one tile forward: 100 is added and -50 is
        // removed.
        car.transform.position = new Vector3(0, 0, 30);
        Frames(1);
        Chunk next = TileAt(0, 50);
        Assert.Null(TileAt(0, -50));
        Assert.NotNull(TileAt(0, 0));
        Assert.NotNull(TileAt(0, 100));
        // Side tiles at x = ±50 must exist exactly when the tile at z = 50 is a crossroad.
        Assert.Equal(next.isCrossroad, TileAt(50, 50) != null && TileAt(-50, 50) != null);

        // Off the road into an unbuilt cell, then back: the road stays and goes on being built.
        car.transform.position = new Vector3(100, 0, 0);
        Frames(1);
        Assert.NotNull(TileAt(0, 100));
        car.transform.position = new Vector3(0, 0, 80);
        Frames(1);
        Assert.NotNull(TileAt(0, 150));
    }

    [Fact]
    public void CrossroadsGetACheckpointTowardAnUnbuiltStreetWestIncluded()
    {
        bool west = false;
        // Road layouts vary, so the road is rebuilt up to 60 times, with Clear between tries,
        // until a checkpoint facing west (negative x) appears. Every checkpoint seen on the way is
        // checked.
        for (int i = 0; i < 60 && !west; i++)
        {
            Clear();
            Scenes.Road(new GameObject("Car"));
            Frames(1);
            foreach (var checkpoint in UnityEngine.Object.FindObjectsOfType<CheckpointCounter>())
            {
                Vector3 toward = checkpoint.transform.position - checkpoint.transform.parent.position;
                // A checkpoint sits 20 from its tile, and 2.5 times that offset is 50, one tile
                // spacing, which points into the neighbouring cell that must still be empty.
                Assert.Equal(20, toward.magnitude, 3);
                Vector3 street = checkpoint.transform.parent.position + toward * 2.5f;
                Assert.Null(TileAt(street.x, street.z));
                west |= toward.x < 0;
            }
        }
        Assert.True(west);
    }

    [Fact]
    public void StreetsTurnWithTheTileAndCrossroadsNeverFollowCrossroads()
    {
        var tile = new GameObject("Tile").AddComponent<Chunk>();
        // With only the north street set, turning the tile toward each direction must make
        // isStreet true for that direction alone.
        tile.northstreet = true;
        foreach (Chunk.direction facing in Enum.GetValues(typeof(Chunk.direction)))
        {
            tile.setDirection(facing);
            foreach (Chunk.direction dir in Enum.GetValues(typeof(Chunk.direction)))
                Assert.Equal(dir == facing, tile.isStreet(dir));
        }
        // A crossroad must not follow a crossroad. After a non-crossroad, 100 draws must give at
        // least one crossroad.
        Assert.False(LevelGenerator.getNextCrossroadBool(true));
        Assert.Contains(true, Enumerable.Range(0, 100).Select(_ => LevelGenerator.getNextCrossroadBool(false)));
    }

    [Fact]
    public void RadioPlaysSongsAndFadesToNoiseAtAnInterrupt()
    {
        var radio = new GameObject("SoundManager").AddComponent<SoundManager>();
        (radio.radioFiles, radio.whiteNoise) = (new[] { Scenes.Clip("song", 1) }, Scenes.Clip("noise", 10));
        Frames(1);
        var sources = radio.gameObject.GetComponentsInChildren<AudioSource>();
        (AudioSource song, AudioSource noise) = (sources[0], sources[1]);
        radio.setNextInterrupt(7);
        // After 95 frames (1.9 s) the song plays at full volume and the noise is silent. After 155
        // frames (3.1 s) the volumes are swapped, and after 455 frames (9.1 s) they are back.
        Frames(95);
        Assert.True(song.isPlaying);
        Assert.Equal((1f, 0f), (song.volume, noise.volume));
        Frames(60);
        Assert.True(song.isPlaying);
        Assert.Equal((0f, 1f), (song.volume, noise.volume));
        Frames(300);
        Assert.Equal((1f, 0f), (song.volume, noise.volume));
    }

    [Fact]
    public void FliesLandOnScreenAndAreCleanedOff()
    {
        // An orthographic size of 5 gives a half-height of 5, and a 16:9 screen gives a half-width
        // of 5·16/9 ≈ 8.9, the bounds used below.
        new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>().orthographicSize = 5;
        FlyGenerator generator = Scenes.Flies();
        Frames(500);
        Transform[] flies = Scenes.FliesOnScreen();
        Assert.InRange(flies.Length, 3, 10);
        Assert.All(flies, f => Assert.True(Math.Abs(f.position.x) <= 5 * 16 / 9f && Math.Abs(f.position.y) <= 5));
        generator.cleanScreen();
        // A zero-length step lets queued destruction take effect without advancing time. Destroyed
        // objects then compare equal to null.
        Engine.Step(0);
        Assert.All(flies, f => Assert.True(f == null));
    }

    [Fact]
    public void MenuButtonsLoadTheirScenesAndQuit()
    {
        // SendMessage calls each button handler by name, and the following frame must show build
        // index 2 or 3 as active.
        foreach (var (button, scene) in new[] { ("StartGame", 2), ("ShowCredits", 3) })
        {
            new GameObject("Menu").AddComponent<MainMenu>().gameObject.SendMessage(button);
            Frames(1);
            Assert.Equal(scene, SceneManager.GetActiveScene().buildIndex);
        }
        bool quit = false;
        Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        new GameObject("Menu").AddComponent<MainMenu>().QuitGame();
        // Application.quitting is a static event, so the handler is removed before the assert to
        // keep it out of later tests.
        Application.quitting -= onQuit;
        Assert.True(quit);
    }

    [Fact]
    public void OpeningScreenGoesToTheMenuAfterSwitchTime()
    {
        new GameObject("Opening").AddComponent<sceneChange>().switchTime = 1;
        // With switchTime 1, 45 frames (0.9 s) still shows scene 0, while 55 frames (1.1 s) shows
        // scene 1.
        Frames(45);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Frames(10);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void ObstacleChildrenGetCarvingObstacles()
    {
        var tile = new GameObject("Tile") { tag = "Obstacle" };
        GameObject[] children = { new GameObject("Rock") { tag = "Obstacle" }, new GameObject("Street") { tag = "Ground" }, new GameObject("Tree") };
        foreach (GameObject child in children) child.transform.parent = tile.transform;
        // Only a child tagged Obstacle gets a carving obstacle sized 3 in x and z. The tagged
        // parent, the Ground child and the untagged child get none.
        NavMeshCreator.buildNavMesh(tile, 3);
        NavMeshObstacle obstacle = children[0].GetComponent<NavMeshObstacle>();
        Assert.True(obstacle.carving);
        Assert.Equal(3, obstacle.size.x);
        Assert.Equal(3, obstacle.size.z);
        Assert.All(new[] { tile, children[1], children[2] }, o => Assert.Null(o.GetComponent<NavMeshObstacle>()));
    }
}

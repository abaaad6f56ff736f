/*
 * Checks how a race deals five car controls among connected joysticks, shows them in the player
 * slots, reshuffles them on a timer, and counts checkpoints against a tile total and a clock.
 * Tests set joystick names through Input, build the race, and then read
 * ControlAssign.playerAssignments to work out which joystick drives which control. That array
 * holds a joystick index for each control.
 */
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;
using Xunit;

public class RaceTests : World
{
    [Fact]
    public void RaceStartDealsTheControlsAmongTheJoysticks()
    {
        Input.SetJoystickNames("pad 1", "pad 2", "pad 3");
        Scenes.Race();
        Frames(1);
        int[] deal = ControlAssign.playerAssignments;
        // Counts how many controls each of the three joysticks holds.
        int[] held = Enumerable.Range(0, 3).Select(p => deal.Count(d => d == p)).ToArray();
        Assert.Equal(5, held.Sum());
        // Five controls over three joysticks with a spread of at most one means a 2, 2, 1 deal.
        Assert.True(held.Max() - held.Min() <= 1);

        var symbols = Object.FindObjectOfType<AssignSymbol>();
        GameObject[] firstSlots = { symbols.p1Control1, symbols.p2Control1, symbols.p3Control1 };
        for (int p = 0; p < 3; p++)
            Assert.Equal(Scenes.Controls[System.Array.IndexOf(deal, p)], Scenes.Slot(firstSlots[p]));

        // Joystick indices are zero-based, so index 0 maps to the Joy01 axis prefix.
        Axis($"Joy0{deal[CarUserControl.I_STEER] + 1}_LeftStickX", 1);
        Axis($"Joy0{deal[CarUserControl.I_ACCEL] + 1}_RightTrigger", 1);
        Frames(50);
        var car = Object.FindObjectOfType<CarController>();
        Assert.True(car.CurrentSpeed > 0);
        Assert.True(car.transform.forward.x > 0.1f);
    }

    [Fact]
    public void ReshuffleComesAfterMaxSecondsAndDealsToANewJoystick()
    {
        Input.SetJoystickNames("pad 1");
        Scenes.Race();
        var manager = Object.FindObjectOfType<GameManager>();
        (manager.minSecToRadioChange, manager.maxSecToRadioChange) = (4, 6);
        Frames(1);
        var control = Object.FindObjectOfType<CarUserControl>();
        // A marker axis name shows whether a reshuffle has replaced the mapping.
        control.horizontalAxis = "first deal";
        // With a 4–6 s window, 290 frames (5.8 s) must not reshuffle, and 310 frames (6.2 s) must.
        Frames(290);
        Assert.Equal("first deal", control.horizontalAxis);

        Input.SetJoystickNames("pad 1", "pad 2");
        Frames(20);
        Assert.NotEqual("first deal", control.horizontalAxis);
        // The second pad, index 1, must receive at least one control.
        Assert.Contains(1, ControlAssign.playerAssignments);
    }

    [Fact]
    public void SlotsShowFirstAndLastControlAndHideEmptyOnes()
    {
        var symbols = Scenes.PlayerUI().GetComponent<AssignSymbol>();
        // The all-2 deal comes first, so the next deal changes player 1's slots. Player 1 then
        // holds controls 0, 2 and 3, and player 3 holds none, which shows as "-".
        symbols.setControls(new[] { 2, 2, 2, 2, 2 });
        symbols.setControls(new[] { 0, 1, 0, 0, 1 });
        Assert.Equal("steer", Scenes.Slot(symbols.p1Control1));
        Assert.Equal("navi", Scenes.Slot(symbols.p1Control2));
        Assert.Equal("-", Scenes.Slot(symbols.p3Control1));
        Assert.Equal("-", Scenes.Slot(symbols.p3Control2));
        var animator = symbols.p1Control1.GetComponent<Animator>();
        // At least one of the three switch flags must be set on the changed slot.
        Assert.Contains(new[] { "switch1", "switch2", "switch3" }, animator.GetBool);
    }

    [Fact]
    public void CheckpointCountsThePlayerOnceAndTheClockRuns()
    {
        Scenes.Race();
        GameObject checkpoint = Scenes.Checkpoint();
        checkpoint.transform.position = new Vector3(0, 0, 10);
        var stranger = new GameObject("Stranger");
        stranger.AddComponent<Rigidbody>();
        stranger.AddComponent<BoxCollider>();
        stranger.transform.position = new Vector3(0, 0, 10);
        var manager = Object.FindObjectOfType<GameManager>();
        Frames(1);
        // The stranger has a body and collider at the checkpoint, yet the count stays at 20 until
        // the player's car drives through.
        Assert.Equal(20, manager.tilesLeft());
        Assert.True(checkpoint != null);

        Axis("Joy01_RightTrigger", 1);
        Frames(100);
        Assert.Equal(19, manager.tilesLeft());
        Assert.True(checkpoint == null);
        // After 100 frames (2 s) the clock must be below 299. resetGame restores 20 tiles and 300.
        Assert.True(manager.timeLeft() < 300 - 1);

        manager.resetGame();
        Assert.Equal(20, manager.tilesLeft());
        Assert.Equal(300, manager.timeLeft());
    }
}

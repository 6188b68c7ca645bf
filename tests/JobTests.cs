/*
 * Drives Program through typed lines and checks the status string it returns, along with a few
 * objects it exposes. Each test calls Play, which rebuilds the scene through Program.Start, resets
 * the cursor, and returns the status after the last line. Every test works on the same static
 * scene, input and cursor state, so parallel runs are switched off for the assembly.
 */
using UnityEngine;
using Xunit;
using Vector3 = System.Numerics.Vector3;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    /// <summary>
    /// Compares vectors within a distance of 0.01 to allow for float rounding.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 0.01f);

    static string Play(bool simplePlayer, params string[] lines)
    {
        Program.Start(simplePlayer);
        // lockState is a static field that scene loading does not reset, so it is cleared here so
        // the "cursor Locked" checks only pass if the scene sets it again.
        Cursor.lockState = CursorLockMode.None;
        var status = "";
        foreach (var line in lines) status = Program.Run(line);
        return status;
    }

    [Fact]
    public void WalkAndLookWithThePitchHeldAt90Degrees()
    {
        var status = Play(false, "w 60", "mouse 30 0", "w 30");
        Assert.StartsWith("at (10.0, 0.0, 20.0)", status);
        Assert.EndsWith("cursor Locked", status);
        Program.Run("mouse 0 -40");
        Near(new(0, -1, 0), Program.fps.view.transform.forward);
    }

    [Fact]
    public void OnlyAnUnsolvedComputerWithinReachOpensThePromptWhichFreezesThePlayer()
    {
        Assert.DoesNotContain("PLEASE", Play(false, "s 15", "click"));
        // The first Play backs away for 15 frames before clicking; the second restarts at the
        // origin, where the computer at z 5 is within reach.
        Assert.Contains("| PLEASE ENTER YOUR PASSWORD OF 4 CHARACTERS. |", Play(false, "click"));
        Assert.True(Program.fps.keyInput.isFocused);
        Input.axes["Vertical"] = 1;
        // A one-second frame with forward input still leaves the body at the origin while the
        // prompt is open.
        Engine.RunFrame(1);
        Near(Vector3.Zero, Program.body.transform.position);
        Program.Run("abcd");
        Assert.DoesNotContain("PLEASE", Program.Run("click"));
    }

    [Fact]
    public void OnlyThePasswordInAnyCaseSolvesTheComputerAndEveryEntryClosesThePrompt()
    {
        foreach (var entry in new[] { "abc", "ABcd" })
        {
            // Each entry is tried in a freshly built scene.
            var status = Play(false, "click", entry);
            Assert.Contains(entry == "ABcd" ? "| computer solved" : "| computer locked", status);
            Assert.DoesNotContain("PLEASE", status);
            Assert.Equal("", Program.fps.keyInput.text);
        }
    }

    [Fact]
    public void TheSolvedVaultDoorTakesItsNewScreenSwingsOpenAndLetsTheRayThrough()
    {
        // "wait 300" gives the door five seconds of frames to swing.
        var status = Play(false, "mouse 30 0", "click", "sesame", "wait 300");
        Assert.Contains("| vault_door solved, screen unlocked | vault_door faces (0.5, 0.0, -0.9)", status);
        var view = Program.fps.view.transform;
        Assert.False(Physics.Raycast(view.position, view.forward, out _, 8));
    }

    [Fact]
    public void ClickingThePhoneSwitchesItsLightAndScreenOff()
    {
        Assert.Contains("| phone light off, screen off", Play(false, "mouse -30 0", "click"));
    }

    [Fact]
    public void ClickingTheGoldShowsTheWinnerScreen()
    {
        Assert.Contains("winner screen shown", Play(false, "mouse 30 0", "w 45", "mouse 60 0", "click"));
    }

    [Fact]
    public void HoldingEscapeOverTwoSecondsReloadsTheSceneAndLettingGoResetsTheCount()
    {
        // 110 frames is about 1.83 seconds, short of two seconds, and "wait" releases escape, so
        // the second hold starts counting from zero again.
        Assert.StartsWith("at (0.0, 0.0, 10.0)", Play(false, "click", "abcd", "w 30", "escape 110", "wait", "escape 110"));
        // 121 frames is just over two seconds, so the scene reloads with the body back at the
        // origin and the computer locked.
        Assert.StartsWith("at (0.0, 0.0, 0.0) | computer locked", Program.Run("escape 121"));
    }

    [Fact]
    public void TheSimplerWalkerMovesAt10AndEscapeUnlocksTheCursor()
    {
        // 60 frames of "d" cover one second, so reaching x 10 means 10 units per second.
        var status = Play(true, "d 60");
        Assert.StartsWith("at (10.0, 0.0, 0.0)", status);
        Assert.EndsWith("cursor Locked", status);
        Assert.EndsWith("cursor None", Program.Run("escape"));
    }
}

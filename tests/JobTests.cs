/*
 * Each fact builds a fresh Scene, feeds it the text commands a player would type through
 * Scene.Run, and asserts on the public fields of the scene's scripts, the analytics hits,
 * Time.timeScale or Engine.quit. Waits are stepped in 0.02 s frames, so float sums drift, and most
 * time-based checks use ranges rather than equality. Printed captures the console output of one
 * command, for handlers whose only effect is a printed line.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One test a job of ../shared/JOBS.md, through the start's scene and commands, then the rules that the
// jobs rest on. The engine stand-in is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    /// <summary>
    /// Commands run in order on one scene, and each prints its state line as a typed session would.
    /// </summary>
    static Scene Play(params string[] commands)
    {
        Scene scene = new Scene();
        Array.ForEach(commands, scene.Run);
        return scene;
    }

    /// <summary>
    /// Only the output of this one command is captured, its state line included. The previous
    /// writer is restored afterwards, so later output reaches the runner again.
    /// </summary>
    static string Printed(Scene scene, string command)
    {
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        scene.Run(command);
        Console.SetOut(console);
        return printed.ToString();
    }

    /// <summary>
    /// Gives the 1-based number of the first active scenery, or 0 when none is active.
    /// </summary>
    static int ShownScenery(Scene scene) => Array.FindIndex(scene.sceneries, s => s.activeSelf) + 1;

    [Fact]
    public void DriveSpeedsUpMovesBurnsFuelThenSlowsAndStops()
    {
        // "wait 10" is 500 frames. The bounds fit speed rising about 1 a second from rest and fuel
        // falling 1 a second from 30: speed 10, fuel 20 and distance ½ × 1 × 10² = 50.
        Scene scene = Play("click fuel", "wait 10");
        Assert.InRange(scene.train.speed2, 9.9f, 10.1f);
        Assert.InRange(scene.train.Fuel, 19.9f, 20.1f);
        Assert.InRange(scene.train.transform.position.x, 49.5f, 50.5f);
        // After 32 s in all the speed is expected near 20, and 5 s later the train must be at
        // rest.
        scene.Run("wait 22");
        Assert.InRange(scene.train.speed2, 19.5f, 20.5f);
        scene.Run("wait 5");
        Assert.Equal(0f, scene.train.speed2);
        Assert.True(scene.train.trainStopped);
    }

    [Fact]
    public void RefuelFillsTheTankPlaysCoalAndLogs()
    {
        Scene scene = Play("click fuel");
        // Exact values hold because a click runs no frame, so no fuel has been burned yet.
        Assert.Equal(30f, scene.train.Fuel);
        Assert.True(scene.coal.audio.isPlaying);
        Assert.Equal("Button/Fuel", scene.analytics.hits.Last());
    }

    [Fact]
    public void FuelGaugeFillsFuelOverThirty()
    {
        Scene scene = Play("click fuel", "wait 3");
        // After 3 s of driving the fuel is near 27, and 27 / 30 = 0.9.
        Assert.Equal(scene.train.Fuel / 30f, scene.train.fuelImage.fillAmount);
        Assert.InRange(scene.train.fuelImage.fillAmount, 0.89f, 0.91f);
    }

    [Fact]
    public void TrainSoundsStartDriveAndStop()
    {
        Scene scene = Play("click fuel", "wait 0.1");
        Assert.True(scene.train.startStopSoundSource.isPlaying);
        Assert.Equal(scene.train.startSound, scene.train.startStopSoundSource.clip);
        Assert.False(scene.train.driveSoundSource.isPlaying);
        scene.Run("wait 2.5");
        Assert.True(scene.train.driveSoundSource.isPlaying);
        Assert.False(scene.train.startStopSoundSource.isPlaying);
        scene.Run("wait 34");
        Assert.Equal(scene.train.stopSound, scene.train.startStopSoundSource.clip);
        Assert.True(scene.train.startStopSoundSource.isPlaying);
        Assert.False(scene.train.driveSoundSource.isPlaying);
    }

    [Fact]
    public void HornPlaysAndLogs()
    {
        // The tap is a single pressed frame at the train's screen point.
        Scene scene = Play("tap train");
        Assert.True(scene.train.hornSoundSource.isPlaying);
        Assert.Equal("Button/Horn", scene.analytics.hits.Last());
    }

    [Fact]
    public void WhistlePlaysAndLogs()
    {
        Scene scene = Play("tap pistalka");
        Assert.True(scene.whistle.pistalka.isPlaying);
        Assert.Equal("Button/pistalka", scene.analytics.hits.Last());
    }

    [Fact]
    public void SpeedTextShowsTheRoundedSpeed()
    {
        // About 7.3 s of driving gives a speed near 7.3, shown rounded as "7".
        Assert.Equal("7", Play("click fuel", "wait 7.3").speedText.text);
    }

    [Fact]
    public void EscapePausesAndNoResumes()
    {
        Scene scene = Play("click fuel", "wait 0.5", "escape", "wait 1");
        float x = scene.train.transform.position.x;
        // At timeScale 0 the engine skips FixedUpdate and body movement, so the train's x must not
        // change during the paused second.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(scene.train.IsGamePaused());
        Assert.True(scene.coal.closeWindow.activeSelf);
        // The start clip, 0.5 s into its 2 s, must be paused rather than stopped, so it can resume
        // after "no".
        Assert.False(scene.train.startStopSoundSource.isPlaying);
        scene.Run("wait 1");
        Assert.Equal(x, scene.train.transform.position.x);
        scene.Run("click no");
        // The click runs outside any frame, so one 0.02 s frame is stepped before the checks.
        scene.Run("wait 0.02");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(scene.train.IsGamePaused());
        Assert.False(scene.coal.closeWindow.activeSelf);
        Assert.True(scene.train.startStopSoundSource.isPlaying);
        Assert.True(scene.train.transform.position.x > x);
    }

    [Fact]
    public void YesLogsAndQuits()
    {
        Scene scene = Play("click yes");
        Assert.True(Engine.quit);
        Assert.Equal("Button/Quit Yes", scene.analytics.hits.Last());
    }

    [Fact]
    public void StudioLinkLogsAndOpensTheAddress()
    {
        Scene scene = new Scene();
        Assert.Contains("Application.OpenURL https://studio.example/", Printed(scene, "click studio"));
        Assert.Equal("Button/studio.example", scene.analytics.hits.Last());
    }

    [Fact]
    public void FutureControlShowsAboveTwentyFiveAndTapChangesTheScenery()
    {
        // 26 s of driving puts the speed just above 25, where the future control must appear.
        Scene scene = Play("click fuel", "wait 26");
        int before = ShownScenery(scene);
        Assert.True(scene.future.rend.enabled);
        scene.Run("tap future");
        int after = ShownScenery(scene);
        Assert.NotEqual(before, after);
        Assert.Equal(1, scene.sceneries.Count(s => s.activeSelf));
        Assert.True(scene.future.fullcharge.isPlaying);
        Assert.Equal(0f, scene.train.Fuel);
        Assert.Equal("Scenery " + after, scene.analytics.hits.Last());
        float x = scene.train.transform.position.x;
        // Float positions are compared exactly: the new scenery's grounds must sit 4 and 31.3
        // ahead of the train, the same offsets Scene gives them.
        Assert.Equal(new Vector3(x + 4f, -2f, 0f), GameObject.Find("ground" + after + "-1").transform.position);
        Assert.Equal(new Vector3(x + 31.3f, -2f, 0f), GameObject.Find("ground" + after + "-2").transform.position);
    }

    [Fact]
    public void BackgroundToggleAlternatesMessagesAndNeverRepeats()
    {
        Scene scene = new Scene();
        int before = 1;
        // Twelve clicks alternate "Toggled ON" on even turns and "Toggled OFF" on odd ones, and
        // each must show one scenery different from the one before.
        for (int click = 0; click < 12; click++)
        {
            Assert.Contains(click % 2 == 0 ? "Toggled ON" : "Toggled OFF", Printed(scene, "click background"));
            Assert.Equal(1, scene.sceneries.Count(s => s.activeSelf));
            int shown = ShownScenery(scene);
            Assert.NotEqual(before, shown);
            before = shown;
        }
    }

    [Fact]
    public void CameraFollowsTheTrainWithItsOffset()
    {
        Scene scene = Play("click fuel", "wait 3");
        // Exact equality: the camera must follow with no lag at the offset of 6 that Scene sets on
        // CameraFollow.
        Assert.Equal(scene.train.transform.position.x + 6f, scene.camera.transform.position.x);
    }

    [Fact]
    public void SceneryPieceEnteringTheEdgeMovesAhead()
    {
        Scene scene = Play("click fuel", "wait 2");
        // 4.6 = -1 + 4 × 1.4, one piece width past the last piece at 3.2, once the left edge has
        // reached the first piece. The second piece stays at 0.4.
        Assert.Equal(4.6f, scene.pieces[0].transform.position.x, 3);
        Assert.Equal(0.4f, scene.pieces[1].transform.position.x, 3);
    }

    [Fact]
    public void BackgroundsScrollLeftAndJumpAheadWhenGone()
    {
        Scene scene = new Scene();
        float x = scene.backgrounds[0].transform.position.x;
        scene.Run("wait 1");
        // With no fuel the backgrounds still move left, 3 units in one second.
        Assert.Equal(x - 3f, scene.backgrounds[0].transform.position.x, 3);
        scene.Run("click fuel");
        scene.Run("wait 5");
        Assert.InRange(scene.backgrounds[0].transform.position.x, 40f, 50f);
        Assert.InRange(scene.backgrounds[1].transform.position.x, 10f, 20f);
    }

    [Fact]
    public void SmokeDriftsBackAndUpAndEmitsWithSpeed()
    {
        Scene scene = Play("click fuel", "wait 10");
        ParticleSystem.Particle[] particles = new ParticleSystem.Particle[scene.smoke.particleCount];
        Assert.Equal(5, scene.smoke.GetParticles(particles));
        // The bounds are -2 to -10 / 7.5 ≈ -1.33 on x and 0.5 to 1 on y.
        Assert.All(particles, p => Assert.InRange(p.velocity.x, -2f, -10f / 7.5f));
        Assert.All(particles, p => Assert.InRange(p.velocity.y, 0.5f, 1f));
        Assert.Equal(30f, scene.smoke.emissionRate);
    }

    [Fact]
    public void RunnerMovesRightAtThree()
    {
        Scene scene = new Scene();
        float x = scene.runnerBody.transform.position.x;
        scene.Run("wait 1");
        // 50 frames of 0.02 s at velocity 3 move the body 3 units through the engine's Rigidbody2D
        // step.
        Assert.Equal(x + 3f, scene.runnerBody.transform.position.x, 3);
    }

    [Fact]
    public void BubbleShowsTheSampleText()
    {
        string text = new Scene().bubbleText.text;
        Assert.StartsWith("☺☻♥♦♣♠", text);
        Assert.EndsWith("fonts from GlyphWorks2015©.", text);
    }

    [Fact]
    public void RefuelIsRefusedAtTwentyFiveOrMoreAndWhilePaused()
    {
        // After 4 s the fuel is near 26, at least 25, so the second click must leave it unchanged.
        // After escape a click must also change nothing.
        Scene scene = Play("click fuel", "wait 4", "click fuel");
        Assert.InRange(scene.train.Fuel, 25.9f, 26.1f);
        scene.Run("wait 2");
        scene.Run("escape");
        float fuel = scene.train.Fuel;
        scene.Run("click fuel");
        Assert.Equal(fuel, scene.train.Fuel);
    }

    [Fact]
    public void TapsAreIgnoredWhilePaused()
    {
        Scene scene = Play("click fuel", "wait 26", "escape", "tap train", "tap pistalka", "tap future");
        Assert.False(scene.train.hornSoundSource.isPlaying);
        Assert.False(scene.whistle.pistalka.isPlaying);
        Assert.False(scene.future.fullcharge.isPlaying);
        // Past the first logged hit only the fuel click may appear, with no horn, whistle or
        // scenery hit while paused.
        Assert.Equal(new[] { "Button/Fuel" }, scene.analytics.hits.Skip(1));
    }

    [Fact]
    public void HornIsNotRestartedWhilePlaying()
    {
        // A restart at 1 s would keep the 1.5 s horn playing until 2.5 s, yet it must have ended
        // by 2 s, although both taps are logged.
        Scene scene = Play("tap train", "wait 1", "tap train", "wait 1");
        Assert.Equal(2, scene.analytics.hits.Count(h => h == "Button/Horn"));
        Assert.False(scene.train.hornSoundSource.isPlaying);
    }

    [Fact]
    public void FutureControlIsHiddenAndIgnoredAtTwentyFiveOrBelow()
    {
        // 24 s of driving leaves the speed near 24, not above 25.
        Scene scene = Play("click fuel", "wait 24");
        int shown = ShownScenery(scene);
        scene.Run("tap future");
        Assert.False(scene.future.rend.enabled);
        Assert.Equal(shown, ShownScenery(scene));
        Assert.False(scene.future.fullcharge.isPlaying);
    }

    [Fact]
    public void SceneryChangeNeverShowsTheOneBefore()
    {
        Scene scene = new Scene();
        for (int change = 0; change < 12; change++)
        {
            int before = ShownScenery(scene);
            // changeBackground is called directly, with no frame stepped, so the scenery choice is
            // checked on its own.
            scene.future.changeBackground();
            Assert.NotEqual(before, ShownScenery(scene));
        }
    }

    [Fact]
    public void SpeedIsCappedAtThirty()
    {
        Scene scene = Play("click fuel", "wait 20", "click fuel", "wait 15");
        // Two refuels give 35 s of driving, so without the cap the speed would pass 30.
        Assert.Equal(30f, scene.train.speed2);
    }
}

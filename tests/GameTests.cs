/*
 * Plays whole runs through Example.Run from scripted key times and checks scene changes, the
 * ending stored in PlayerPrefs, bubble and reply lifetimes, the boss switch, health bars and the
 * debug spawner. Play captures the console, because the stubs report plays, scene loads and clones
 * by printing. Play runs timed checks from Run's afterFrame callback. The tests share the static
 * Engine and PlayerPrefs, which is why the assembly turns off parallel test runs.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Each test plays through the example's own scenes and run loop, as the program joins them.
public class GameTests
{
    /// <summary>
    /// Returns null once an object has been destroyed, because Remove drops it from Engine.Objects.
    /// </summary>
    private static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name);

    // The Space presses for every hit of the given groups: position p comes 2 + (p - 1) / 8 s after the load.
    private static string Hits(params int[] groups) =>
        string.Concat(groups.SelectMany(g => new[] { 13, 15, 17, 19 }.Select(p => FormattableString.Invariant($"{2 + (p + 16 * g - 1) / 8f} Space\n"))));

    // Plays the input and returns what it printed; each check runs once, on the first frame at or
    // after its time (in order), and the test fails if one never ran.
    private static string Play(string input, params (float at, Action check)[] checks)
    {
        var output = new StringWriter();
        var stdout = Console.Out;
        // Index of the next check. Only the head check is compared with the time, so the checks
        // must be given in time order, and several can run in one frame.
        var done = 0;
        Console.SetOut(output);
        try
        {
            Example.Run(new StringReader(input), t =>
            {
                while (done < checks.Length && t >= checks[done].at) checks[done++].check();
            });
        }
        finally
        {
            // Restoring the console inside finally keeps later tests printing normally even when a
            // check throws.
            Console.SetOut(stdout);
        }
        // Fails when the run ended before a check's time came.
        Assert.Equal(checks.Length, done);
        return output.ToString();
    }

    [Fact]
    public void TheMenuStartsTheGameOrQuits()
    {
        // A check at 0 runs on the load frame. When the game does not quit, Run returns only in
        // FinalScene.
        Play("StartGame\n", (0f, () => Assert.Equal("GameScene", Engine.Scene)));
        Assert.Equal("FinalScene", Engine.Scene);

        // Quitting from the menu ends the loop before any scene change, so the scene is still
        // MainMenu.
        Play("QuitGame\n");
        Assert.True(Engine.QuitCalled);
        Assert.Equal("MainMenu", Engine.Scene);
    }

    [Theory]
    [InlineData(true, false, true, 3)]
    [InlineData(false, false, false, 4)]
    [InlineData(true, true, true, 1)]
    [InlineData(false, true, true, 2)]
    public void TheEndingFollowsTheTwoHealthValues(bool hitEarly, bool switchAtGroup3, bool hitLate, int ending)
    {
        // Group g presses at positions 13, 15, 17 and 19 plus 16g. Group 0 falls at 3.5, 3.75, 4.0
        // and 4.25 s, and group 2 ends at 2 + 50 / 8 = 8.25 s. So 8.6 s comes after group 2 and
        // before group 3 starts at 9.5 s.
        Play("StartGame\n" + (hitEarly ? Hits(0, 1, 2) : "") + (switchAtGroup3 ? "8.6 LeftShift\n" : "") + (hitLate ? Hits(3, 4, 5) : ""));
        Assert.Equal(ending, PlayerPrefs.GetInt("case"));
        Assert.Equal($"Case{ending}", Engine.Played(Find("Final").GetComponent<Animator>()));
    }

    [Fact]
    public void AHitBreaksItsOwnBubbleAndSpawnsAFadingReply()
    {
        GameObject bubble = null, reply = null;
        // Group 1, at 5.5 to 6.25 s, gets no presses.
        var output = Play("StartGame\n" + Hits(0, 2, 3, 4, 5),
            (3.5f, () =>
            {
                // At 3.5 s, the first hit of group 0, four bubbles exist. Only the first one is
                // broken: its break animator is active and playing, and its sprite is hidden.
                var bubbles = Engine.Objects.Where(o => o.name == "DialogueBox(Clone)").Select(o => o.GetComponent<BubbleController>()).ToList();
                Assert.Equal(4, bubbles.Count);
                Assert.Equal("BubbleBreak", Engine.Played(bubbles[0].breakAnimator));
                Assert.True(bubbles[0].breakAnimator.gameObject.activeSelf);
                Assert.False(bubbles[0].sr.enabled);
                Assert.All(bubbles.Skip(1), b => Assert.Null(Engine.Played(b.breakAnimator)));
                bubble = bubbles[0].gameObject;
                reply = Engine.Objects.Single(o => o.name.StartsWith("Reply") && o.name.EndsWith("(Clone)"));
            }),
            (3.8f, () => Assert.True(bubble)),
            (3.5f + 0.43f + Example.Frame, () => Assert.False(bubble)),
            (4.5f, () => Assert.InRange(reply.GetComponent<SpriteRenderer>().color.a, 0.4f, 0.6f)),
            (5.5f + Example.Frame, () => Assert.False(reply)));
        // Group 1 had no hit, so only the other five groups are full combos.
        Assert.Equal(5, output.Split('\n').Count(l => l.Trim() == "Audio plays Perfect"));
    }

    [Fact]
    public void TheSecondBossComesAfterGroup2AndLeftShiftSwitchesOnlyThen()
    {
        GameObject logo() => Find("Boss2Logo");
        // The press at 7 s comes before group 2's first hit at 7.5 s and is expected to switch
        // nothing. The press at 9 s follows the logo, which appears by 8.6 s.
        Play("StartGame\n7 LeftShift\n9 LeftShift\n",
            (7.5f, () =>
            {
                Assert.True(Find("Boss0").activeSelf);
                Assert.False(Find("Boss1").activeSelf || logo().activeSelf);
            }),
            (8.6f, () =>
            {
                Assert.Equal("Boss2LogoShining", Engine.Played(logo().GetComponent<Animator>()));
                Assert.True(logo().activeSelf && Find("IntroductionSwitch").activeSelf);
            }),
            (9.1f, () => Assert.True(Find("Boss1").activeSelf && !Find("Boss0").activeSelf)),
            (11.6f, () => Assert.Null(Find("IntroductionSwitch"))));
    }

    [Fact]
    public void HealthBarsFollowHpOver100()
    {
        GameObject bar = null, bar2 = null;
        Play("StartGame\n" + Hits(0, 1, 2),
            (3.6f, () =>
            {
                (bar, bar2) = (Find("HealthBar"), Find("HealthBar2"));
                // At 3.6 s, just after group 0's first hit, the two bars read 0.55 and 0.48. At
                // 8.45 s, after group 2's last hit at 8.25 s, the first bar is back at 1.
                Assert.Equal(0.55f, bar.transform.localScale.y, 3);
                Assert.Equal(0.48f, bar2.transform.localScale.y, 3);
            }),
            (8.45f, () => Assert.Equal(1f, bar.transform.localScale.y, 3)));
        // Twelve misses from 100 stop at 0; the second boss keeps 26.
        Assert.Equal(0f, bar.transform.localScale.y, 3);
        Assert.Equal(0.26f, bar2.transform.localScale.y, 3);
    }

    [Fact]
    public void ESpawnsAReplyAndWarnsWithoutReplyPrefabs()
    {
        // One E at 1 s creates exactly one DebugReply clone and prints no warning.
        var output = Play("StartGame\n1 E\n");
        Assert.Single(output.Split('\n'), l => l.StartsWith("Instantiate DebugReply"));
        Assert.DoesNotContain("Warning", output);

        // The check at 0 empties the generator's list on the load frame, before the E at 1 s
        // arrives.
        output = Play("StartGame\n1 E\n", (0f, () => Find("PrefabGenerator").GetComponent<PrefabGenerator>().ReplyPrefabs.Clear()));
        Assert.Contains("Warning: ", output);
        Assert.DoesNotContain("Instantiate DebugReply", output);
    }

    [Fact]
    public void FinalScenePlaysNothingForCaseZero()
    {
        // Builds only the final scene, without Run. PlayerPrefs keeps values from earlier tests,
        // so case is set to 0 before the load, and one Step runs Start and Update once.
        Example.Register();
        PlayerPrefs.SetInt("case", 0);
        Engine.Boot("FinalScene");
        Engine.Step(Example.Frame);
        Assert.Null(Engine.Played(Find("Final").GetComponent<Animator>()));
    }
}

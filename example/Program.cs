// The example does the engine's part, on the stand-in in stubs/: it builds the three scenes in code
// from blank placeholders, as the scenes would hold them, runs the frames and feeds the key presses.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Example
{
    /// <summary>
    /// One step of the run loop in seconds; 60 steps make one second, and key times and afterFrame
    /// seconds are both counted in these steps.
    /// </summary>
    public const float Frame = 1f / 60f;

    /// <summary>
    /// Set by the MainMenu builder in Register each time that scene loads, so it holds a value only
    /// after Engine.Boot has run.
    /// </summary>
    private static MainMenuController menu;

    public static void Main() => Run(Console.In);

    // The first line is the menu button clicked (StartGame or QuitGame); every further line is
    // "<seconds> <KeyCode>", seconds counted from the game scene's load. afterFrame, if given, is
    // called after each frame from that load on, with those seconds.
    public static void Run(TextReader input, Action<float> afterFrame = null)
    {
        // Register has to run before Boot, because Boot loads MainMenu through the builder that
        // Register stores.
        Register();
        Engine.Boot("MainMenu");
        var button = input.ReadLine().Trim();
        var keys = new List<(float at, KeyCode key)>();
        for (string line; (line = input.ReadLine()) != null;)
        {
            // Lines that do not split into exactly two words are skipped. The seconds are parsed
            // with the invariant culture, so "8.6" reads the same in any locale.
            var parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 2) keys.Add((float.Parse(parts[0], CultureInfo.InvariantCulture), Enum.Parse<KeyCode>(parts[1])));
        }
        // Tuples sort by time first and then by key, so the input lines may come in any order.
        keys.Sort();
        // The button text must exactly match a public parameterless method of MainMenuController,
        // because it is found and called by name on the menu that Boot built.
        typeof(MainMenuController).GetMethod(button).Invoke(menu, null);
        // frames stays at -1 until the game scene loads, and from then on counts steps.
        // finalFrames counts the steps that end in FinalScene. next is the index of the first key
        // not yet delivered.
        int frames = -1, finalFrames = -1, next = 0;
        // The loop ends when Application.Quit is called. Otherwise it ends after the step that
        // loads FinalScene plus 60 more steps there, because finalFrames goes from -1 to 60.
        while (!Engine.QuitCalled && finalFrames < 60)
        {
            var pressed = new List<KeyCode>();
            while (frames >= 0 && next < keys.Count && keys[next].at <= (frames + 1) * Frame) pressed.Add(keys[next++].key);
            Engine.Step(Frame, pressed.ToArray());
            // The step whose end loads GameScene sets frames to 0, so time 0 is that load.
            // Counting goes on through later scenes.
            if (frames >= 0 || Engine.Scene == "GameScene") frames++;
            if (Engine.Scene == "FinalScene") finalFrames++;
            if (frames >= 0) afterFrame?.Invoke(frames * Frame);
        }
    }

    public static void Register()
    {
        // Each MainMenu load makes a new controller and repoints menu at it.
        Engine.Register("MainMenu", () => menu = new GameObject("MainMenu").AddComponent<MainMenuController>());
        Engine.Register("GameScene", BuildGameScene);
        // The final scene's controller gets its own Animator plus two Animators on separate
        // objects.
        Engine.Register("FinalScene", () =>
        {
            var mood = new GameObject("Final").AddComponent<BossMoodController>();
            mood.animator = mood.gameObject.AddComponent<Animator>();
            mood.jinAnimator = new GameObject("Jin").AddComponent<Animator>();
            mood.zuoAnimator = new GameObject("Zuo").AddComponent<Animator>();
        });
    }

    /// <summary>
    /// An object made under an inactive parent is inactive in the hierarchy even when active is
    /// true.
    /// </summary>
    private static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        var o = new GameObject(name);
        o.transform.parent = parent;
        o.SetActive(active);
        return o;
    }

    private static AudioClip Clip(string name, float length = 1f) => new AudioClip { name = name, length = length };

    /// <summary>
    /// A reply template carries only a SpriteRenderer and sits under the given parent.
    /// </summary>
    private static GameObject Reply(string name, Transform prefabs)
    {
        var reply = Make(name, prefabs);
        reply.AddComponent<SpriteRenderer>();
        return reply;
    }

    /// <summary>
    /// Builds the game scene from placeholders. The dialogue box and the reply templates live under
    /// the inactive Prefabs object. The notes controller, in contrast, points at live scene
    /// objects.
    /// </summary>
    private static void BuildGameScene()
    {
        // Prefab templates sit under an inactive parent, so they are never started or updated.
        var prefabs = Make("Prefabs", active: false).transform;
        var box = Make("DialogueBox", prefabs);
        var bubble = box.AddComponent<BubbleController>();
        bubble.BossMessages.AddRange(new[] { new Sprite { name = "Message1" }, new Sprite { name = "Message2" } });
        (bubble.audioPerfect, bubble.audioMiss) = (Clip("BubblePerfect"), Clip("BubbleMiss"));
        bubble.sr = box.AddComponent<SpriteRenderer>();
        bubble.animator = box.AddComponent<Animator>();
        box.AddComponent<AudioSource>();
        box.AddComponent<BoxCollider2D>();
        // The Break child starts inactive; after a hit, the tests expect it to be active and
        // playing BubbleBreak.
        bubble.breakAnimator = Make("Break", box.transform, false).AddComponent<Animator>();

        var notes = Make("Notes").AddComponent<NotesController>();
        notes.BPM = 120;
        notes.introIntervalNum = 4;
        notes.groupParaNum = new[] { 1, 1, 1, 1, 1, 1 };
        // The entries are 16 apart, the same spacing per group that GameTests.Hits uses for its
        // key presses.
        notes.perfectIntervals = new[] { 20, 36, 52, 68, 84, 100 };
        notes.okRange = 0.1f;
        notes.offset = 0f;
        notes.dialogueBox = box;
        notes.dialogueBoxTransform = Make("DialogueBoxes").transform;
        notes.bgAnimator = Make("Background").AddComponent<Animator>();
        notes.frameAnimator = Make("Frame").AddComponent<Animator>();
        notes.healthBar = Make("HealthBar");
        notes.healthBar2 = Make("HealthBar2");
        notes.music = Make("Music").AddComponent<AudioSource>();
        notes.music.clip = Clip("Music", 13f);
        notes.audio = Make("Audio").AddComponent<AudioSource>();
        (notes.perfectAudio, notes.launchAudio) = (Clip("Perfect"), Clip("Launch"));
        notes.perfectLine = Make("PerfectLine").AddComponent<SpriteRenderer>();
        // Boss2Logo and IntroductionSwitch start inactive; the tests expect both to be active by
        // 8.6 s.
        notes.boss2Logo = Make("Boss2Logo", active: false).AddComponent<Animator>();
        notes.introductionSwitch = Make("IntroductionSwitch", active: false).AddComponent<SpriteRenderer>();
        notes.ReplyPrefabs.AddRange(new[] { Reply("Reply1", prefabs), Reply("Reply2", prefabs) });
        notes.spawnPoint = Make("ReplySpawn").transform;
        notes.boss0 = Make("Boss0");
        notes.boss0.AddComponent<Animator>();
        // Boss1 starts inactive while Boss0 is active; the tests expect the two to swap by 9.1 s.
        notes.boss1 = Make("Boss1", active: false);
        notes.boss1.AddComponent<Animator>();
        notes.player = Make("Player").AddComponent<Animator>();

        var generator = Make("PrefabGenerator").AddComponent<PrefabGenerator>();
        // The generator has its own templates, so an E press creates DebugReply clones, separate
        // from the notes controller's replies.
        generator.ReplyPrefabs.AddRange(new[] { Reply("DebugReply1", prefabs), Reply("DebugReply2", prefabs) });
        generator.spawnPoint = Make("DebugSpawn").transform;
    }
}

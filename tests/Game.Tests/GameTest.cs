/*
 * A base class for xunit tests, whose constructor gives each test a new prefs file in the temp
 * folder. It also resets the engine, clears three power-up flags, seeds Random and opens the host.
 * Dispose restores the player speed, deletes the file and fails the test if the engine logged
 * errors. Parallel runs are turned off because all of this state is static.
 */
using System;
using System.IO;
using System.Linq;
using ElnoLia.Player;
using ElnoLia.Track;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on the menu that the host opens, with its own empty stored prefs.
/// </summary>
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// This is read when each test object is built, so Dispose can undo a test's change to the
    /// shared speed.
    /// </summary>
    private readonly float playerSpeed = GameVariables.PlayerSpeed;

    protected GameTest()
    {
        PlayerPrefs.File = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid() + ".txt");
        Engine.Reset();
        GameVariables.Shield = GameVariables.Boost = GameVariables.TurboMode = false;
        // A fixed seed makes every random choice repeat the same way from one run to the next.
        UnityEngine.Random.InitState(7);
        Host.Open();
    }

    public void Dispose()
    {
        GameVariables.PlayerSpeed = playerSpeed;
        File.Delete(PlayerPrefs.File);
        // Cleanup runs first, so the prefs file is deleted even when this assertion fails.
        Assert.Empty(Engine.Errors);
    }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands) Host.Do(command);
    }

    protected static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

    protected static string Text(string name, int n = 1) => Host.Find<Text>(name, n).text;

    protected static bool Shown(string name) => Engine.SceneObjects.Any(g => g.name == name && g.activeInHierarchy);

    /// <summary>
    /// Lines are counted, not occurrences, so a line that holds the part twice counts once.
    /// </summary>
    protected static int Printed(string part) => Engine.Printed.Count(l => l.Contains(part));

    protected static bool Playing(string clip) =>
        Engine.SceneObjects.SelectMany(g => g.GetComponents<AudioSource>()).Any(s => s.isPlaying && s.clip != null && s.clip.name == clip);

    /// <summary>Plays from the menu until the run has begun.</summary>
    protected static void StartRun()
    {
        Do("click Play", "wait 1");
        Assert.Equal(Scenes.Game, Scene);
    }

    protected static Transform Character => PlayerMovement.Instance.CharacterTransform;

    /// <summary>Puts a copy of a track element where the runner is, so that it runs into it next frame.</summary>
    protected static T Meet<T>(string prefab) where T : ElementPrefab
    {
        TrackManager track = Host.Find<TrackManager>("TrackManager");
        // The first spawner prefab with this name across all groups and tracks is used, and First
        // throws if there is none.
        ElementPrefab source = track.Groups.SelectMany(g => g.Tracks).SelectMany(t => t.prefabs).Select(s => s.Prefab).First(p => p.name == prefab);
        T element = (T)MyPrefabPool.Take(source);
        element.SetActive(true);
        // Detaching from the pool keeps the copy at the runner's world position, and two steps let
        // the overlap register.
        element.transform.SetParent(null);
        element.transform.position = Character.position;
        Engine.Step(2);
        return element;
    }
}

using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as README's start command does, with a fresh data folder, and plays
/// it with the same typed commands. A test fails when a script threw or logged an error.
/// </summary>
public abstract class Play : IDisposable
{
    protected readonly StringWriter Log = new StringWriter();
    readonly TextWriter error = Console.Error, output = Console.Out;

    protected Play()
    {
        Console.SetError(Log);
        Console.SetOut(Log);
        Host.Reset();
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "shooter-tests", Guid.NewGuid().ToString("N"));
        Application.openedURLs.Clear();
        foreach (var f in typeof(Variables).GetFields(BindingFlags.Public | BindingFlags.Static))
            f.SetValue(null, Activator.CreateInstance(f.FieldType));
        Constants.selectedLevel = Constants.selectedGun = 0;
        Constants.skipMainMenu = false;
        UserPrefs.Load();
        UnityEngine.Random.InitState(1);
    }

    /// <summary>The start, after the progress a test gives the saved game.</summary>
    protected void Launch(Action progress = null)
    {
        progress?.Invoke();
        UserPrefs.Save();
        UserPrefs.Load();
        Game.Start();
    }

    protected string Run(params string[] commands) => string.Concat(commands.Select(Game.Run));

    protected static T Find<T>() where T : Object => Object.FindObjectOfType<T>();
    protected static GameObject Tagged(string tag) => GameObject.FindWithTag(tag);
    protected static GameObject Named(string name) => GameObject.Find(name);
    protected static string TextOf(string name) => Named(name).GetComponent<UnityEngine.UI.Text>().text;
    protected static AudioSource Effects => Find<SoundManager>().EffectsSource;
    protected static bool Played(string clip) => Effects.played.Any(c => c.name == clip);

    /// <summary>Plays into a level from the gun shop and waits until its first enemies have come.</summary>
    protected void PlayLevel(int level, float wait = 0)
    {
        UserPrefs.currentLevel = level;
        Run("press Shop", "press PlayGame");
        Game.Wait(0.5f + wait);
    }

    protected static System.Collections.Generic.List<GameObject> Enemies() =>
        Host.Live().Where(g => g.activeInHierarchy && g.CompareTag(Tags.Enemy)).ToList();

    protected static References Refs => Find<References>();

    /// <summary>Waits until the condition holds, a frame at a time, for at most the given seconds.</summary>
    protected static bool WaitFor(Func<bool> condition, float seconds)
    {
        for (float t = 0; t < seconds && !condition(); t += Game.FrameTime) Host.Step(Game.FrameTime);
        return condition();
    }

    /// <summary>Holds fire on the nearest enemy, following it, for the given seconds or until done.</summary>
    protected void ShootNearest(float seconds, Func<bool> done = null)
    {
        for (float t = 0; t < seconds && (done == null || !done()); t += 0.1f)
        {
            var enemy = Enemies().OrderBy(g => g.transform.position.x).FirstOrDefault();
            if (enemy == null) Run("up FireArea");
            else
            {
                var at = Camera.main.WorldToScreenPoint(enemy.transform.position + Vector3.up);
                Run($"down FireArea {at.x} {at.y}");
            }
            Game.Wait(0.08f);
        }
        Run("up FireArea");
    }

    public virtual void Dispose()
    {
        Console.SetError(error);
        Console.SetOut(output);
        Assert.True(Host.Errors.Count == 0, string.Join("\n", Host.Errors));
    }
}

using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the program's own scenes and drives them with its commands. The engine's state is static,
/// so tests run one at a time, each with empty PlayerPrefs in a temporary file.
/// </summary>
public abstract class GameTest {
    static GameTest() {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.GetTempFileName());
        Scenes.Register();
    }

    protected GameTest() {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
    }

    protected static void Load(string scene) {
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    /// <summary>Level 1 of the game, entered from the start scene, with the score at a value.</summary>
    protected static GameController PlayLevelOne(int score) {
        GameParameters.currentLevel = 1;
        Load("Start");
        Load("Game");
        var game = Find<GameController>("Game");
        game.score = score;
        return game;
    }

    protected static void Run(params string[] lines) {
        foreach (var line in lines)
            Commands.Run(line);
    }

    protected static string Scene => SceneManager.GetActiveScene().name;

    protected static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    protected static bool Shown(string name) => GameObject.Find(name) != null;
}

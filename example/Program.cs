/*
 * Drives the engine from standard input: it first loads the main menu, then reads each line as one
 * command that presses a menu button, holds an input axis, sets the screen size or runs frames.
 * Command chooses the case from the word count and from whether the last word parses as a number.
 * After each wait it prints the line that Status builds from the live scene objects, where Facing
 * turns a transform's up vector into a compass angle.
 */
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Does the engine's part: loads the main menu, then runs the game as the typed commands ask.
/// </summary>
public static class Program
{
    static readonly string[] Buttons = { "StartGame", "SwitchEndless", "SwitchWave", "MainSwitch" };
    static readonly string[] Axes = { "Horizontal", "Vertical", "TriggerL", "Mouse X", "Mouse Y", "TriggerR" };

    public static void Main()
    {
        // Makes the culture-sensitive steps, int.TryParse and the F2 values in Status, behave
        // alike on every host, with a dot as the decimal mark.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Command(line);
        }
    }

    public static void Command(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // All words but the last form the name, so "Mouse X 0.5" gives the name "Mouse X" and the
        // value 0.5, while a one-word line gives an empty name.
        string name = string.Join(" ", words.SkipLast(1));
        bool number = float.TryParse(words.LastOrDefault(), NumberStyles.Float, CultureInfo.InvariantCulture, out float value);
        var menu = UnityEngine.Object.FindObjectsOfType<MainMenu>().FirstOrDefault();
        if (words.Length == 1 && Buttons.Contains(words[0]))
        {
            // The word is looked up as a public MainMenu method of the same name, so each entry in
            // Buttons must match one there.
            if (menu) typeof(MainMenu).GetMethod(words[0]).Invoke(menu, null);
            else Console.WriteLine("The main menu is not loaded: " + words[0]);
        }
        else if (number && Axes.Contains(name))
        {
            Input.axes[name] = value;
        }
        else if (words.Length == 3 && words[0] == "screen" && int.TryParse(words[1], out int width) && int.TryParse(words[2], out int height))
        {
            Screen.width = width;
            Screen.height = height;
        }
        else if (number && name == "wait")
        {
            // Runs whole frames of 0.02 s, so "wait 1" runs 50 frames, then prints the state they
            // left.
            Engine.Run(value);
            Console.WriteLine(Status());
        }
        else
        {
            Console.WriteLine("Unknown command: " + line);
        }
    }

    public static string Status()
    {
        string scene = SceneManager.GetActiveScene().name;
        var menu = UnityEngine.Object.FindObjectsOfType<MainMenu>().FirstOrDefault();
        if (menu)
        {
            string modeCamera = menu.EndlessMode.gameObject.activeSelf ? "EndlessMode" : menu.WaveMode.gameObject.activeSelf ? "WaveMode" : "none";
            return $"{scene} | camera {modeCamera}";
        }
        // From here on the game scene must be loaded: First needs an active RenderTextureResize,
        // and these singletons are read without a check.
        var score = ScoreManager.Instance;
        var earth = EarthManager.Instance;
        var controller = UnityEngine.Object.FindObjectsOfType<EarthController>().FirstOrDefault();
        var music = AudioManager.Instance;
        var bullets = PlayerBulletPool.SharedInstance;
        var texture = UnityEngine.Object.FindObjectsOfType<RenderTextureResize>().First().renderTexture;
        string status = $"{scene} | {(score.HighScore.enabled ? score.HighScore.text : "-")} | {score.Live.text}";
        status += controller
            ? $" | shield {earth.ShieldCapacity:F2} s {(controller.Shield.activeSelf ? "up" : "down")} facing {Facing(controller.Shield)} | weapon facing {Facing(controller.Weapon)}"
            : " | the Earth is gone";
        status += $" | special {earth.SpecialWeapon} | enemies {UnityEngine.Object.FindObjectsOfType<Enemy>().Length}"
            + $" | bullets {bullets.currentlyActivePlayerPool} player {bullets.currentlyActiveEnemyPool} enemy"
            + $" | explosions {ExplosionPoolController.SharedInstance.currentlyActiveExplosionPool} (lights {UnityEngine.Object.FindObjectsOfType<Light>().Count(l => l.enabled)})"
            + $" | music {music.Layer1.volume:F2} {music.Layer2.volume:F2} {music.Layer3.volume:F2} {music.Boss.volume:F2}"
            + $" | texture {texture.width} x {texture.height}";
        if (score.GameOver.activeSelf) status += " | game over, " + score.GameOver.GetComponentInChildren<TextMeshProUGUI>().text;
        return status;
    }

    // Degrees clockwise from up.
    public static int Facing(GameObject gameObject)
    {
        var up = gameObject.transform.up;
        // Atan2(x, y) measures from +y toward +x, which is clockwise. Adding 360 before the
        // remainder maps negative angles into 0 to 359, so an up vector of (-1, 0) gives -90 and
        // then 270.
        return ((int)Math.Round(Math.Atan2(up.x, up.y) * 180 / Math.PI) + 360) % 360;
    }
}

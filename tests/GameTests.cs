/*
 * Drives the whole game through its menu, input axes and frame loop, then checks the scenes,
 * shield, weapon, enemies, waves, music, pickups, console commands and scoring from what ends up
 * in the scene. Each test first sets up a scene with Scenes.Start, Game or Quiet and sets the
 * entries in Input.axes. It then advances time with Engine.Frame or Engine.Run before reading
 * component state. Level._currentWave is static and carries over between tests, so the wave tests
 * set it before they use it.
 */
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Play;

public class GameTests
{
    /// <summary>
    /// Counts live Enemy components whose position passes the predicate; passing p =&gt; true
    /// counts them all.
    /// </summary>
    static int Enemies(Func<Vector3, bool> where) => UnityEngine.Object.FindObjectsOfType<Enemy>().Count(e => where(e.transform.position));
    /// <summary>
    /// Dying effects are found by GameObject name, so a renamed particle prefab fails these checks.
    /// </summary>
    static bool Effect(string name) => UnityEngine.Object.FindObjectsOfType<ParticleSystem>().Any(p => p.gameObject.name == name);

    [Fact]
    public void MenuSwitchesLeaveTheirCameraOnAndStartGameBringsTheFirstWave()
    {
        Scenes.Start();
        var menu = Find<MainMenu>();
        // Each switch should show its own panel and hide the other, and MainSwitch should hide
        // both.
        menu.SwitchWave();
        Assert.True(menu.WaveMode.gameObject.activeSelf && !menu.EndlessMode.gameObject.activeSelf);
        menu.SwitchEndless();
        Assert.True(menu.EndlessMode.gameObject.activeSelf && !menu.WaveMode.gameObject.activeSelf);
        menu.MainSwitch();
        Assert.False(menu.EndlessMode.gameObject.activeSelf || menu.WaveMode.gameObject.activeSelf);

        menu.StartGame();
        // The scene load needs two frames before the game scene is active; the first wave then has
        // 5 enemies, 3 at the top and 2 on the right.
        Engine.Frame();
        Engine.Frame();
        Assert.Equal(Scenes.Game, SceneManager.GetActiveScene().name);
        Assert.Equal(5, Enemies(p => true));
    }

    [Fact]
    public void ShieldTurnsRisesSpendsCapacityAndStopsEnemies()
    {
        Quiet();
        var controller = Find<EarthController>();
        var earth = EarthManager.Instance;
        Input.axes["Horizontal"] = -1;
        Engine.Frame();
        // With Horizontal at -1 the shield turns down from 0 and wraps to 360 minus one frame's
        // turn.
        Assert.Equal(360 - (int)(controller.ShieldSpeed * Time.deltaTime), Program.Facing(controller.Shield));
        Engine.Run(1);
        Assert.Equal(270, Program.Facing(controller.Shield));

        Input.axes["TriggerL"] = 1;
        SpawnManager.Instance.SpawnSmall(new Vector3(-4, 0, 0));
        Engine.Run(1);
        Assert.True(controller.Shield.activeSelf);
        // With TriggerL held, one second of shield use drops capacity from 10 to 9, checked to 2
        // decimals.
        Assert.Equal(9, earth.ShieldCapacity, 2);
        Engine.Run(2);
        Assert.Equal(0, Enemies(p => true));
        // The shield stops the enemy spawned at (-4, 0, 0), so the population stays at its
        // starting 767.
        Assert.Equal(767, earth.Lives);

        Input.axes["TriggerL"] = 0;
        Engine.Frame();
        Assert.False(controller.Shield.activeSelf);
        // At a capacity of 0.05 the trigger cannot raise the shield.
        earth.ShieldCapacity = 0.05f;
        Input.axes["TriggerL"] = 1;
        Engine.Run(0.1f);
        Assert.False(controller.Shield.activeSelf);
    }

    [Fact]
    public void WeaponAimsWithSwappedMouseAxesAndFiresEveryFireSpeedWhileHeld()
    {
        Quiet();
        var controller = Find<EarthController>();
        var bullets = PlayerBulletPool.SharedInstance.playerBulletPool;
        Input.axes["Mouse X"] = -1;
        Input.axes["Mouse Y"] = 1;
        Engine.Run(1);
        // Mouse X -1 with Mouse Y 1 gives a weapon facing of 45 degrees.
        Assert.Equal(45, Program.Facing(controller.Weapon));

        Input.axes["TriggerR"] = 1;
        Engine.Frame();
        // The first bullet leaves on the frame the trigger goes down; after 2 * FireSpeed + 0.1 s
        // two more have gone, and none follow once it is released.
        Assert.Equal(1, bullets.Count(b => b.activeSelf));
        Engine.Run(2 * controller.FireSpeed + 0.1f);
        Assert.Equal(3, bullets.Count(b => b.activeSelf));
        Input.axes["TriggerR"] = 0;
        Engine.Run(1);
        Assert.Equal(3, bullets.Count(b => b.activeSelf));
    }

    [Fact]
    public void KilledEnemyLeavesItsDyingEffectAndScoresByTimeAlive()
    {
        Quiet();
        SpawnManager.Instance.SpawnSmall(new Vector3(0, 5, 0));
        var enemy = Find<Enemy>();
        Input.axes["TriggerR"] = 1;
        int frames = 0;
        while (enemy && frames < 500)
        {
            Engine.Frame();
            frames++;
        }
        float timeAlive = 0;
        // Starts at i = 1, so the first frame's deltaTime is left out of the kill time. Example:
        // MaxHP 5 and 2.0 s alive give a score of (int)(50 / 2.0) = 25.
        for (int i = 1; i < frames; i++) timeAlive += Time.deltaTime;
        // The dying effect is checked only after one frame past the kill.
        Engine.Frame();
        Assert.True(Effect("SmallEnemyDying"));
        Assert.Equal("Score: " + (int)(enemy.MaxHP * 10 / timeAlive), ScoreManager.Instance.HighScore.text);
    }

    [Fact]
    public void EnemyReachingTheEarthTakesItsMaxHPOffThePopulation()
    {
        Quiet();
        SpawnManager.Instance.SpawnSmall(new Vector3(0, 3, 0));
        Engine.Run(2);
        // The small enemy takes 5 off 767, and the population shows Lives * 10, so 762 reads as
        // 7620 M.
        Assert.Equal(767 - 5, EarthManager.Instance.Lives);
        Assert.Equal("Population: 7620 M", ScoreManager.Instance.Live.text);
    }

    [Fact]
    public void LastLifeLostEndsTheGameWithTheFinalScore()
    {
        Quiet();
        var score = ScoreManager.Instance;
        EarthManager.Instance.Lives = 5;
        SpawnManager.Instance.SpawnSmall(new Vector3(0, 3, 0));
        long final = 0;
        // Loops until the game-over panel shows, for at most 200 frames. final keeps the score
        // read just before the frame that ended the game.
        for (int i = 0; i < 200 && !score.GameOver.activeSelf; i++)
        {
            final = score.CalculateHighScore();
            Engine.Frame();
        }
        Assert.True(Effect("EarthGoesPoof"));
        Assert.True(EarthManager.Instance == null);
        Assert.Null(Find<EarthController>());
        Assert.Equal("Score: " + final, score.GameOver.GetComponentInChildren<TextMeshProUGUI>().text);
        Assert.False(score.HighScore.enabled);
    }

    [Fact]
    public void WavesComeInTheirZonesOnTimeAndTheFinalOneBringsTheBoss()
    {
        Game();
        Engine.Frame();
        // Wave 1 puts 3 enemies above y = 5 and 2 right of x = 9, as Level's first wave gives.
        Assert.Equal(3, Enemies(p => p.y > 5));
        Assert.Equal(2, Enemies(p => p.x > 9));
        // Wave 2 is due after 5 s, so none are below or to the left at 4.9 s. By 5.1 s its 3
        // bottom and 2 left enemies are there.
        Engine.Run(4.9f);
        Assert.Equal(0, Enemies(p => p.y < -5 || p.x < -9));
        Engine.Run(0.2f);
        Assert.Equal(3, Enemies(p => p.y < -5));
        Assert.Equal(2, Enemies(p => p.x < -9));

        // Index 8 makes the next wave the final one. It brings one top enemy with MaxHP 50, raises
        // the boss layer and removes the LevelManager.
        Level._currentWave = 8;
        Engine.Run(5.2f);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<Enemy>(), e => e.MaxHP == 50 && e.transform.position.y > 5);
        Assert.True(AudioManager.Instance.Boss.volume > 0);
        Assert.Null(Find<LevelManager>());
    }

    [Fact]
    public void MusicLayersStartTogetherAndANewStageFadesIn()
    {
        Game();
        Engine.Frame();
        var music = AudioManager.Instance;
        var layers = new[] { music.Layer1, music.Layer2, music.Layer3, music.Boss };
        // All four layers play together and start from time 0.
        Assert.All(layers, l => Assert.True(l.isPlaying && l.time == 0));
        // Layer1 rises by about one unit per second: 0.5 plus one frame, then 0.3 s later 0.8 plus
        // one frame.
        Assert.Equal(0.5f + Time.deltaTime, music.Layer1.volume, 3);
        Engine.Run(0.3f);
        Assert.Equal(0.8f + Time.deltaTime, music.Layer1.volume, 3);

        music.SetStage(2);
        Engine.Run(0.5f);
        // Half a second after SetStage(2), Layer2 has faded in to 0.5 while Layer3 stays silent.
        Assert.Equal(0.5f, music.Layer2.volume, 3);
        Assert.Equal(0, music.Layer3.volume);
    }

    [Fact]
    public void MiddleEnemyShootsTheEarthUnlessTheShieldFacesIt()
    {
        Quiet();
        var earth = EarthManager.Instance;
        SpawnManager.Instance.SpawnMedium(new Vector3(0, 7, 0));
        Engine.Run(1);
        // The medium enemy at (0, 7, 0) shoots the earth within a second. The shield, raised for
        // 0.2 s, then blocks every later shot.
        Assert.True(earth.Lives < 767);

        Input.axes["TriggerL"] = 1;
        Engine.Run(0.2f);
        long lives = earth.Lives;
        Engine.Run(1);
        Assert.Equal(lives, earth.Lives);
    }

    [Fact]
    public void ShotPickupsGiveTheirRewardsAndOneLeftAloneExpires()
    {
        Quiet();
        var earth = EarthManager.Instance;
        // Aiming down with Mouse Y -1 for 0.5 s and then firing hits the extra shield pickup,
        // giving capacity 10 + 1 and 100 points.
        Input.axes["Mouse Y"] = -1;
        Engine.Run(0.5f);
        Input.axes["TriggerR"] = 1;
        Engine.Run(1);
        Assert.Null(Find<ExtraShield>());
        Assert.Equal(11, earth.ShieldCapacity);
        Assert.Equal("Score: 100", ScoreManager.Instance.HighScore.text);

        Input.axes["TriggerR"] = 0;
        Input.axes["Mouse Y"] = 0;
        // Aiming right hits the Special pickup, which sets the special weapon and adds 50 points,
        // to 150.
        Input.axes["Mouse X"] = 1;
        Engine.Run(0.5f);
        Input.axes["TriggerR"] = 1;
        Engine.Run(1);
        Assert.Null(Find<Special>());
        Assert.Equal(SpecialType.Weapon, earth.SpecialWeapon);
        Assert.Equal("Score: 150", ScoreManager.Instance.HighScore.text);

        // A fresh scene is loaded so that the Special is left alone. It is still there 0.1 s
        // before its TimeAlive and gone 0.1 s after.
        Quiet();
        var special = Find<Special>();
        Engine.Run(special.TimeAlive - 0.1f);
        Assert.True(special);
        Engine.Run(0.2f);
        Assert.False(special);
    }

    [Fact]
    public void RenderTextureFollowsTheScreenSizeOverDownsample()
    {
        Game();
        Screen.width = 800;
        Screen.height = 600;
        Engine.Run(1);
        var resize = Find<RenderTextureResize>();
        var texture = resize.GetComponent<Camera>().targetTexture;
        // 800 x 600 gives a 400 x 300 texture, so the downsample is 2, and the raw image shows
        // that same texture.
        Assert.Equal((400, 300), (texture.width, texture.height));
        Assert.Same(texture, resize.rawImage.texture);
    }

    [Fact]
    public void ExplosionLightFlickersEveryTimeSeconds()
    {
        Quiet();
        var explosion = ExplosionPoolController.SharedInstance.GetPooledObject();
        explosion.SetActive(true);
        var light = explosion.GetComponent<Light>();
        float flicker = explosion.GetComponent<WFX_LightFlicker>().time;
        var changes = new System.Collections.Generic.List<float>();
        // Logs Time.time at each on/off change of the light until four changes are seen.
        for (bool lit = light.enabled; changes.Count < 4; Engine.Frame())
        {
            if (light.enabled != lit) changes.Add(Time.time);
            lit = light.enabled;
        }
        // Changes are seen only at frame boundaries, so each gap is at least the flicker time and
        // at most one frame more.
        for (int i = 1; i < changes.Count; i++) Assert.InRange(changes[i] - changes[i - 1], flicker, flicker + Time.deltaTime);
    }

    [Fact]
    public void CommandsPrintTheStatusAndReportUnknownOnes()
    {
        var output = new StringWriter();
        Console.SetOut(output);
        Scenes.Start();
        // "fly" is an unknown command; "wait" lines advance time and print the status, and other
        // words set the input axis they name.
        foreach (var line in new[] { "SwitchWave", "wait 0.1", "StartGame", "fly", "wait 0.1", "Horizontal 1", "TriggerL 1", "wait 1" })
        {
            Program.Command(line);
        }
        // Output goes back to the real standard output with AutoFlush, so later tests still print.
        Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
        // "Shield seconds" lines are dropped so the indices below match the status lines only.
        var lines = output.ToString().Split('\n').Where(l => !l.StartsWith("Shield seconds")).ToArray();
        Assert.Equal("MainMenu | camera WaveMode", lines[0].Trim());
        Assert.Equal("Unknown command: fly", lines[1].Trim());
        // The starting status is score 0, population 767 * 10, shield at 10.00 s, down, facing 0.
        // After "Horizontal 1" and "TriggerL 1" for 1 s it reads 9.00 s, up, facing 90.
        Assert.StartsWith("SampleScene | Score: 0 | Population: 7670 M | shield 10.00 s down facing 0", lines[2]);
        Assert.Contains("shield 9.00 s up facing 90", lines[3]);
    }

    [Fact]
    public void ScoresAddUpFromTheirCounts()
    {
        Game();
        var score = ScoreManager.Instance;
        score.EnemyKilled(50);
        score.EnemyKilled(30);
        score.ExtraPickedUp(100);
        score.WaveCompleted(200);
        // Kills count twice in the high score, (50 + 30) * 2 + 100 + 200 = 460, but once in the
        // in-game score, 380.
        Assert.Equal(2 * 80 + 100 + 200, score.CalculateHighScore());
        Assert.Equal(80 + 100 + 200, score.InGameScore());
    }

    [Fact]
    public void LevelHandsOutItsWavesInOrderAndThrowsPastTheEnd()
    {
        // The wave index is static, so it is reset before the waves are read from the start.
        Level._currentWave = 0;
        var waves = Enumerable.Range(0, 9).Select(i => Level.GetNextWave()).ToList();
        // Nine waves spread over wave numbers 1 to 3; the last has TimeTillNextWave -1 and is the
        // final wave, and a tenth request throws.
        Assert.Equal(new[] { 5f, 5, 10, 8, 15, 10, 10, 18, -1 }, waves.Select(w => w.TimeTillNextWave));
        Assert.Equal(new[] { 1, 1, 1, 2, 2, 3, 3, 3, 3 }, waves.Select(w => w.WaveNr));
        Assert.Equal((3, 2), (waves[0].SpawnZoneTop.WeakEnemy, waves[0].SpawnZoneRight.WeakEnemy));
        Assert.True(waves.Last().IsFinalWave);
        Assert.Throws<ArgumentOutOfRangeException>(() => Level.GetNextWave());
    }
}

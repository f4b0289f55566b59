/*
 * Registers code that rebuilds each scene whenever SceneManager loads it, then loads the menu. The
 * menu scene holds the main menu and its two inactive mode cameras. The game scene wires the Earth
 * with its shield and gun, the bullet and explosion pools, enemy templates and spawn zones, music,
 * score text and two pickups, using small helpers for the repeated parts. Start has to run before
 * any command, since its single frame is what builds the menu.
 */
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the main menu and the game scene as the engine would load them: the objects, their
/// components and the fields that the scenes set.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// LoadScene accepts any name, but the frame that applies it indexes builders by that name, so
    /// only these two names can be loaded.
    /// </summary>
    public const string Menu = "MainMenu";
    public const string Game = "SampleScene";

    /// <summary>
    /// Registers both scenes, resets the screen and the input, and loads the main menu.
    /// </summary>
    public static void Start()
    {
        SceneManager.builders[Menu] = BuildMenu;
        SceneManager.builders[Game] = BuildGame;
        Screen.width = 1920;
        Screen.height = 1080;
        Input.axes.Clear();
        SceneManager.LoadScene(Menu);
        // LoadScene only marks the menu as pending; this frame builds it at the frame's end and
        // wakes its objects, so the menu exists when Start returns.
        Engine.Frame();
    }

    static void BuildMenu()
    {
        var menu = new GameObject("MainMenu").AddComponent<MainMenu>();
        menu.EndlessMode = ModeCamera("EndlessMode");
        menu.WaveMode = ModeCamera("WaveMode");
    }

    static CinemachineVirtualCamera ModeCamera(string name)
    {
        var modeCamera = new GameObject(name).AddComponent<CinemachineVirtualCamera>();
        // Both cameras start inactive, so Status reports the camera as none until a menu action
        // turns one on.
        modeCamera.gameObject.SetActive(false);
        return modeCamera;
    }

    static void BuildGame()
    {
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        // One texture serves as the render camera's target, the resize script's field and the
        // screen image's texture; it starts at 960 x 540, half the default screen.
        var texture = new RenderTexture(960, 540, 16);
        var renderCamera = new GameObject("Render Camera");
        renderCamera.AddComponent<Camera>().targetTexture = texture;
        var resize = renderCamera.AddComponent<RenderTextureResize>();
        resize.renderTexture = texture;
        resize.rawImage = new GameObject("Screen").AddComponent<RawImage>();
        resize.rawImage.texture = texture;

        var earth = new GameObject("Earth") { tag = "Player" };
        // Enemies have radius 0.4, so one touches the Earth once their centres are closer than 0.8
        // + 0.4 = 1.2.
        earth.AddComponent<CircleCollider2D>().radius = 0.8f;
        var earthAudio = earth.AddComponent<AudioSource>();
        earthAudio.clip = new AudioClip();
        earth.AddComponent<EarthManager>().earthGoesPoof = Effect("EarthGoesPoof");
        var controller = earth.AddComponent<EarthController>();
        // The shield guards the side it is turned to.
        controller.Shield = new GameObject("Shield") { tag = "Player" };
        var shieldCollider = controller.Shield.AddComponent<CircleCollider2D>();
        // Physics turns this offset by the shield's rotation, so the circle sits 1.5 units out on
        // the side the shield faces and spans 0.9 to 2.1 from the origin, just outside the Earth's
        // 0.8.
        shieldCollider.offset = new Vector2(0, 1.5f);
        shieldCollider.radius = 0.6f;
        controller.Shield.SetActive(false);
        controller.Weapon = new GameObject("Weapon");
        controller.Weapon.AddComponent<GunController>().EarthAudio = earthAudio;

        var bullets = new GameObject("PlayerBulletPool").AddComponent<PlayerBulletPool>();
        bullets.amountToPool = 10;
        bullets.playerBulletObject = Bullet(PlayerBulletPool.BulletType.Player);
        bullets.enemyBulletObject = Bullet(PlayerBulletPool.BulletType.Enemy);
        var explosions = new GameObject("ExplosionPool").AddComponent<ExplosionPoolController>();
        explosions.amountToPool = 10;
        explosions.explosionObject = new GameObject("Explosion", true);
        explosions.explosionObject.AddComponent<ParticleSystem>();
        explosions.explosionObject.AddComponent<ParticleSystemAutoDestroy>();
        explosions.explosionObject.AddComponent<Light>();
        explosions.explosionObject.AddComponent<WFX_LightFlicker>();
        // Instantiate copies the inactive flag, so pooled copies wake only when the pool activates
        // them; the same holds for the bullet templates.
        explosions.explosionObject.SetActive(false);

        var spawner = new GameObject("SpawnManager").AddComponent<SpawnManager>();
        // The small enemy gets no audio and so no gun; the others are armed, and hit points rise
        // from 5 to 50.
        spawner.SmallEnemy = Enemy("SmallEnemy", 5, null);
        spawner.MiddleEnemy = Enemy("MiddleEnemy", 10, earthAudio);
        spawner.StrongEnemy = Enemy("StrongEnemy", 20, earthAudio);
        spawner.Boss = Enemy("Boss", 50, earthAudio);
        var levels = new GameObject("LevelManager").AddComponent<LevelManager>();
        // The arguments are left, bottom, right, top, so each zone is a strip off one edge: the
        // top one spans x from -8 to 8 and y from 6 to 7.
        levels.SpawnZoneTop = Zone("Top", -8, 6, 8, 7);
        levels.SpawnZoneRight = Zone("Right", 10, -4, 11, 4);
        levels.SpawnZoneBottom = Zone("Bottom", -8, -7, 8, -6);
        levels.SpawnZoneLeft = Zone("Left", -11, -4, -10, 4);

        var music = new GameObject("AudioManager");
        var audioManager = music.AddComponent<AudioManager>();
        audioManager.Layer1 = music.AddComponent<AudioSource>();
        audioManager.Layer2 = music.AddComponent<AudioSource>();
        audioManager.Layer3 = music.AddComponent<AudioSource>();
        audioManager.Boss = music.AddComponent<AudioSource>();
        var score = new GameObject("ScoreManager").AddComponent<ScoreManager>();
        score.HighScore = new GameObject("HighScore").AddComponent<TextMeshProUGUI>();
        score.Live = new GameObject("Live").AddComponent<TextMeshProUGUI>();
        score.GameOver = new GameObject("GameOver");
        score.GameOver.AddComponent<TextMeshProUGUI>();
        score.GameOver.SetActive(false);

        var extraShield = Body(new GameObject("ExtraShield"), -4, 0, 0.3f).AddComponent<ExtraShield>();
        extraShield.Score = 100;
        extraShield.TimeAlive = 20;
        var special = Body(new GameObject("Special"), 0, -4, 0.3f).AddComponent<Special>();
        special.SpecialPickup = SpecialType.Weapon;
        special.Score = 50;
        special.TimeAlive = 20;
    }

    /// <summary>
    /// The Rigidbody2D lets the object move by its velocity and start collisions, which need a body
    /// in at least one circle of each pair.
    /// </summary>
    static GameObject Body(GameObject gameObject, float x, float y, float radius)
    {
        gameObject.transform.position = new Vector3(x, y, 0);
        gameObject.AddComponent<Rigidbody2D>();
        gameObject.AddComponent<CircleCollider2D>().radius = radius;
        return gameObject;
    }

    static GameObject Effect(string name)
    {
        // As a prefab the effect stays out of the scene's objects and gets no messages; only its
        // copies do.
        var effect = new GameObject(name, true);
        effect.AddComponent<ParticleSystem>();
        return effect;
    }

    // Pooled bullets are kept inactive until the pool hands them out.
    static GameObject Bullet(PlayerBulletPool.BulletType type)
    {
        // The name comes from the enum value, so the player type gives "PlayerBullet".
        var bullet = Body(new GameObject(type + "Bullet", true), 0, 0, 0.1f);
        bullet.AddComponent<ProjectileController>().bulletType = type;
        bullet.SetActive(false);
        return bullet;
    }

    // An enemy given the Earth's audio carries a gun that shoots at the Earth.
    static GameObject Enemy(string name, int maxHP, AudioSource gunAudio)
    {
        var enemy = Body(new GameObject(name, true), 0, 0, 0.4f);
        var hitable = enemy.AddComponent<Enemy>();
        hitable.MaxHP = maxHP;
        hitable.dyingPrefab = Effect(name + "Dying");
        enemy.AddComponent<EnemyHoming>();
        if (gunAudio != null)
        {
            var gun = enemy.AddComponent<GunController>();
            gun.bulletType = PlayerBulletPool.BulletType.Enemy;
            gun.autofireOn = true;
            gun.EarthAudio = gunAudio;
        }
        return enemy;
    }

    static SpawnZone Zone(string name, float left, float bottom, float right, float top)
    {
        var zone = new GameObject("SpawnZone" + name).AddComponent<SpawnZone>();
        zone.BottomLeft = new GameObject(name + "BottomLeft").transform;
        zone.BottomLeft.position = new Vector3(left, bottom, 0);
        zone.TopRight = new GameObject(name + "TopRight").transform;
        zone.TopRight.position = new Vector3(right, top, 0);
        return zone;
    }
}

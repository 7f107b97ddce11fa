using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

// The stand-in's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays each job through the example's scenes and the stand-in's frames.
/// </summary>
public class JobTests : IDisposable
{
    /// <summary>
    /// Made anew for each test, since xUnit creates a new instance of the class per test.
    /// </summary>
    readonly string folder = Directory.CreateTempSubdirectory().FullName;

    public JobTests()
    {
        Application.persistentDataPath = folder;
        Scenes.Register();
    }

    public void Dispose() => Directory.Delete(folder, true);

    /// <summary>
    /// 50 frames make one second of game time, and the keys are held in every frame of the call.
    /// </summary>
    static void Play(int frames, params KeyCode[] keys)
    {
        for (int i = 0; i < frames; i++)
        {
            Host.Frame(1 / 50f, keys);
        }
    }

    static GameObject Find(string name) => Host.Objects.FirstOrDefault(o => o.name == name);

    static int Count(string name) => Host.Objects.Count(o => o.name == name);

    static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.Equal(expected.x, actual.x, 2);
        Assert.Equal(expected.y, actual.y, 2);
    }

    /// <summary>
    /// The frame lets the scripts' Start run; before it, the top-score Text still holds the empty
    /// string Scenes gave it.
    /// </summary>
    static void LoadMenu()
    {
        Host.Load("Menu");
        Play(1);
    }

    string Saved(string file = "topScore.json") => File.ReadAllText(Path.Combine(folder, file));

    void Save(int topScore) => File.WriteAllText(Path.Combine(folder, "topScore.json"), "{\"TopScore\":" + topScore + "}");

    /// <summary>
    /// Loads "main" and plays its first frame, with the spawners named turned off.
    /// </summary>
    static GameManage LoadMain(params string[] off)
    {
        Host.Load("main");
        // Switched off before the first frame, these objects never get Start or Update, because
        // Frame skips inactive objects.
        Array.ForEach(off, name => Find(name).SetActive(false));
        Play(1);
        return Find("GameController").GetComponent<GameManage>();
    }

    [Fact]
    public void MenuShowsTheSavedTopScore()
    {
        LoadMenu();
        // Describe joins its parts with " | ", so the score sits between two separators: "Menu |
        // Top score: | 0 | [Start] ...".
        Assert.Contains("| 0 |", Scenes.Describe());
        Save(12);
        LoadMenu();
        Assert.Contains("| 12 |", Scenes.Describe());
    }

    [Fact]
    public void MenuStartLoadsTheGame()
    {
        LoadMenu();
        Scenes.FindButton("Start").onClick();
        // LoadScene only takes effect at the end of a frame, so one frame must pass before the
        // scene name changes.
        Play(1);
        Assert.Equal("main", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void MenuResetWritesAndShowsZero()
    {
        Save(12);
        LoadMenu();
        Scenes.FindButton("Reset").onClick();
        Assert.Equal("{\"TopScore\":0}", Saved());
        Assert.Contains("| 0 |", Scenes.Describe());
    }

    [Fact]
    public void MenuExitQuits()
    {
        Host.Load("Menu");
        Scenes.FindButton("Exit").onClick();
        Assert.True(Host.HasQuit);
    }

    [Fact]
    public void GameShowsHealthAndEarnsAPointASecond()
    {
        GameManage game = LoadMain("FoodManager");
        Assert.Equal("Health: 5", game.HP_textui.text);
        Assert.Equal("Points: 0", game.Points_textui.text);
        // 61 frames in all (about 1.22 s) give one point, and 111 frames (about 2.22 s) give two.
        Play(60);
        Assert.Equal("Points: 1", game.Points_textui.text);
        Play(50);
        Assert.Equal("Points: 2", game.Points_textui.text);
    }

    [Fact]
    public void ShipThrustsSpinsBrakesAndStaysOnScreen()
    {
        LoadMain("FoodManager");
        playermoveinput ship = Find("Player").GetComponent<playermoveinput>();
        // The assertions take 5 per held frame: 10 × 5 = 50 with A, then 50 − 4 × 5 = 30 with
        // RightArrow.
        Play(10, KeyCode.A);
        Assert.Equal(50, ship.r.angularVelocity);
        Play(4, KeyCode.RightArrow);
        Assert.Equal(30, ship.r.angularVelocity);
        Play(1, KeyCode.UpArrow);
        Near(ship.transform.up * 5, ship.r.linearVelocity);
        Assert.True(ship.jumpsound.isPlaying);
        Play(10, KeyCode.S);
        Assert.Equal(2, ship.r.linearDamping, 3);
        Play(1);
        Assert.Equal(1, ship.r.linearDamping);
        ship.transform.position = new Vector3(40, -40, 0);
        Play(1);
        // Camera size 10 on an 800 × 600 screen sees 10 × 800 / 600 ≈ 13.33 to each side and 10 up
        // and down. Less half of the 1 × 1 sprite, that gives (12.83, −9.5).
        Near(new Vector3(12.83f, -9.5f, 0), ship.transform.position);
    }

    [Fact]
    public void ThrustMakesAParticleEffectAboveTheShip()
    {
        LoadMain("FoodManager");
        Transform ship = Find("Player").transform;
        // At 90° the ship's up, (0, 1, 0), turns to (−1, 0, 0), which is where the effect is
        // expected.
        ship.rotation = Quaternion.Euler(new Vector3(0, 0, 90));
        Play(1, KeyCode.W);
        // Copies made during Update get Start only at the beginning of the next frame, so a second
        // frame is played.
        Play(1);
        GameObject thrust = Find("thrust(Clone)");
        Assert.True(thrust.GetComponent<ParticleSystem>().isPlaying);
        Near(new Vector3(-1, 0, 0), thrust.transform.position);
        Assert.Equal(335, thrust.transform.rotation.eulerAngles.z, 2);
    }

    [Fact]
    public void WavesComeEverySpawnRateAndDifficultyRises()
    {
        LoadMain("FoodManager");
        enemyManage spawner = Find("EnemyManager").GetComponent<enemyManage>();
        // With the first frame, 246 frames (4.92 s) show no wave yet, and 256 frames (5.12 s) show
        // one yellow enemy.
        Play(245);
        Assert.Equal(0, Count("enemy_y(Clone)"));
        Play(10);
        Assert.Equal(1, Count("enemy_y(Clone)"));
        // At 490 frames (9.8 s) the difficulty is still 1, and by 510 frames (10.2 s) it is 2.
        Play(234);
        Assert.Equal(1, spawner.difficulty);
        Play(20);
        Assert.Equal(2, spawner.difficulty);
    }

    /// <summary>
    /// Yellow 1..5 then none from 10, orange from 4 to 11, red from 11, none more than 5 of a kind;
    /// every spawn outside the deadzone band around the ship.
    /// </summary>
    [Fact]
    public void WaveMakeUpFollowsDifficultyAndSpawnsOutsideTheDeadzone()
    {
        for (int difficulty = 1; difficulty <= 20; difficulty++)
        {
            LoadMain("FoodManager");
            enemyManage spawner = Find("EnemyManager").GetComponent<enemyManage>();
            spawner.player.transform.position = new Vector3(3, -2, 0);
            spawner.difficulty = difficulty;
            spawner.spawnRate = 0;
            Play(1);
            // For example, difficulty 4 expects 4 yellow and 1 orange. Difficulty 11 expects no
            // yellow, min(8, 5) = 5 orange and 1 red.
            Assert.Equal(difficulty < 10 ? Math.Min(difficulty, 5) : 0, Count("enemy_y(Clone)"));
            Assert.Equal(difficulty > 3 && difficulty < 12 ? Math.Min(difficulty - 3, 5) : 0, Count("enemy_o(Clone)"));
            Assert.Equal(difficulty > 10 ? Math.Min(difficulty - 10, 5) : 0, Count("enemy_r(Clone)"));
            // With the ship at (3, −2), each enemy must be at least 5 away on x and on y.
            Assert.All(Host.Objects.Where(o => o.name.StartsWith("enemy")), enemy =>
                Assert.True(Math.Abs(enemy.transform.position.x - 3) >= 5 && Math.Abs(enemy.transform.position.y + 2) >= 5));
        }
    }

    [Fact]
    public void EnemiesCreepFlyStraightOrHuntTheShip()
    {
        LoadMain("FoodManager", "EnemyManager");
        enemyManage spawner = Find("EnemyManager").GetComponent<enemyManage>();
        Rigidbody2D yellow = Object.Instantiate(spawner.enemy_y, new Vector3(-8, -8, 0), Quaternion.identity).GetComponent<Rigidbody2D>();
        Rigidbody2D orange = Object.Instantiate(spawner.enemy_o, new Vector3(8, 8, 0), Quaternion.identity).GetComponent<Rigidbody2D>();
        Rigidbody2D red = Object.Instantiate(spawner.enemy_r, new Vector3(-8, 8, 0), Quaternion.identity).GetComponent<Rigidbody2D>();
        // After the first frame: yellow is still at 45 frames and moves at speed 1 by 55. Orange
        // is still at 55 and moves at 10 by 105. Red is still at 105.
        Play(45);
        Near(Vector3.zero, yellow.linearVelocity);
        Play(10);
        Near(yellow.transform.up, yellow.linearVelocity);
        Near(Vector3.zero, orange.linearVelocity);
        Play(50);
        Near(orange.transform.up * 10, orange.linearVelocity);
        Near(Vector3.zero, red.linearVelocity);
        Play(50);
        Assert.DoesNotContain(yellow.gameObject, Host.Objects);
        // Red, still at (−8, 8), heads for the ship at the origin at speed 10: 10 × (1, −1) / √2 ≈
        // (7.07, −7.07).
        Near(new Vector3(7.07f, -7.07f, 0), red.linearVelocity);
    }

    [Fact]
    public void AnEnemyThatHitsTheShipTakesOneHealth()
    {
        GameManage game = LoadMain("FoodManager", "EnemyManager");
        // The copy keeps the prefab's position, the origin, where the ship also sits. Distance 0
        // is below the radii 0.5 + 0.5 and neither collider is a trigger, so the next frame sends
        // OnCollisionEnter2D.
        GameObject enemy = Object.Instantiate(Find("EnemyManager").GetComponent<enemyManage>().enemy_r);
        Play(1);
        Assert.Equal("Health: 4", game.HP_textui.text);
        Assert.True(game.sounds[1].isPlaying);
        Assert.DoesNotContain(enemy, Host.Objects);
    }

    [Fact]
    public void PickupsDropLandAndGo()
    {
        LoadMain();
        FoodManage food = Find("FoodManager").GetComponent<FoodManage>();
        // The newest object after the first frame is taken as the pickup copy that FoodManager
        // dropped.
        GameObject pickup = Host.Objects.Last();
        Assert.EndsWith("(Clone)", pickup.name);
        Assert.Equal(11, pickup.transform.position.y);
        Assert.InRange(food.randtime, 15, 25);
        // 150 frames are 3 s, and 1000 more are another 20 s.
        Play(150);
        Assert.True(pickup.GetComponent<ParticleSystem>().isPlaying);
        Play(1000);
        Assert.DoesNotContain(pickup, Host.Objects);
    }

    /// <summary>
    /// A pickup that meets the ship while falling gives nothing; once landed, the ship collects it.
    /// </summary>
    [Fact]
    public void LandedPickupsHealOrScoreAndFallingOnesGiveNothing()
    {
        GameManage game = LoadMain("FoodManager", "EnemyManager");
        FoodManage food = Find("FoodManager").GetComponent<FoodManage>();
        Transform ship = Find("Player").transform;
        // Keeps the points from counting up during the test.
        game.timer = -100;
        GameObject Drop(GameObject prefab)
        {
            ship.position = Vector3.zero;
            // 0.5 above the ship is within the radii 0.5 + 0.5, so the two meet in the first frame
            // while the pickup still falls.
            GameObject pickup = Object.Instantiate(prefab, new Vector3(0, 0.5f, 0), Quaternion.identity);
            Play(150);
            return pickup;
        }
        GameObject hp = Drop(food.foodHP);
        Assert.Equal(5, game.hp);
        ship.position = hp.transform.position;
        Play(1);
        Assert.Equal(6, game.hp);
        GameObject points = Drop(food.foodPoints);
        Assert.Equal(0, game.points);
        ship.position = points.transform.position;
        Play(1);
        Assert.Equal("Points: 5", game.Points_textui.text);
    }

    [Fact]
    public void DestroyOffScreenRemovesTheOrangeEnemyWhenItLeaves()
    {
        LoadMain("FoodManager", "EnemyManager");
        enemyManage spawner = Find("EnemyManager").GetComponent<enemyManage>();
        GameObject orange = Object.Instantiate(spawner.enemy_o, new Vector3(12, 8, 0), Quaternion.identity);
        Play(1);
        // At (12, 8) the 1 × 1 sprite is in view (12 < 13.33 + 0.5 and 8 < 10 + 0.5), so the first
        // frame marks it visible. OnBecameInvisible fires only on the change out of view, here at
        // x = 30.
        orange.transform.position = new Vector3(30, 8, 0);
        Play(1);
        Assert.DoesNotContain(orange, Host.Objects);
    }

    [Fact]
    public void EscapeEndsTheGameAndSavesANewBest()
    {
        GameManage game = LoadMain("FoodManager");
        Play(60);
        // 61 frames (about 1.22 s) earn 1 point, which becomes the saved best.
        Play(1, KeyCode.Escape);
        Assert.True(game.sounds[0].isPlaying);
        Assert.True(game.gameOverScreen.activeSelf);
        Assert.Null(Find("Player"));
        Assert.Null(Find("EnemyManager"));
        Assert.Equal("{\"TopScore\":1}", Saved());
        Play(100);
        Assert.Equal(1, game.points);
    }

    [Fact]
    public void HealthZeroEndsTheGameAndALowerScoreLeavesTheFile()
    {
        Save(50);
        GameManage game = LoadMain("FoodManager");
        // 5 − 5 leaves no health, and the score 0 is below the saved 50, so the file keeps its
        // text.
        game.ChangeHP(-5);
        Play(1);
        Assert.True(game.gameOverScreen.activeSelf);
        Assert.Equal("{\"TopScore\":50}", Saved());
    }

    [Fact]
    public void GameOverButtonsRestartAndMenu()
    {
        LoadMain("FoodManager");
        Play(60);
        Play(1, KeyCode.Escape);
        Scenes.FindButton("Restart").onClick();
        // The first frame ends by loading the new scene, and the second runs its Start.
        Play(2);
        Assert.Equal("main", SceneManager.GetActiveScene().name);
        Assert.Equal("Points: 0", Find("GameController").GetComponent<GameManage>().Points_textui.text);
        Assert.Null(Scenes.FindButton("Menu"));
        Play(1, KeyCode.Escape);
        Scenes.FindButton("Menu").onClick();
        Play(2);
        // The best of 1 from the first round was saved at game over, and the menu shows it.
        Assert.Equal("Menu | Top score: | 1 | [Start] | [Reset] | [Exit]", Scenes.Describe());
    }

    /// <summary>
    /// JSON under persistentDataPath; SetFilename redirects both the save and the load; a missing file
    /// keeps the data and logs a warning.
    /// </summary>
    [Fact]
    public void SaveFileFollowsSetFilename()
    {
        Host.Load("Menu");
        SaveManage saves = Find("Menu").GetComponent<SaveManage>();
        saves.SaveGameDataJSON(7);
        Assert.Equal("{\"TopScore\":7}", Saved());
        saves.SetFilename("other.json");
        saves.SaveGameDataJSON(9);
        Assert.Equal("{\"TopScore\":9}", Saved("other.json"));
        Assert.Equal("{\"TopScore\":7}", Saved());
        saves.data = null;
        saves.LoadGameDataJSON();
        Assert.Equal(9, saves.data.TopScore);
        // Debug writes to Console.Error, so the warning is caught by swapping in another writer
        // and putting the old one back before the asserts.
        StringWriter log = new StringWriter();
        TextWriter error = Console.Error;
        Console.SetError(log);
        saves.SetFilename("missing.json");
        saves.LoadGameDataJSON();
        Console.SetError(error);
        Assert.Equal(9, saves.data.TopScore);
        Assert.Contains("missing.json", log.ToString());
    }
}

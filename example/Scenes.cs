using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// A button of the UI as the host presses it: its label and what a click calls.
/// </summary>
public class Button : Component
{
    public string label;
    public Action onClick;
}

/// <summary>
/// Unity's part: builds the scenes "Menu" and "main" in code, each object with the tag, components and
/// serialized values that the scripts need, and shows the screen as text.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Screen.width = 800;
        Screen.height = 600;
        Host.Register("Menu", BuildMenu);
        Host.Register("main", BuildMain);
    }

    static void BuildMenu()
    {
        AddCamera(5);
        GameObject menu = new GameObject("Menu");
        MenuManage manage = menu.AddComponent<MenuManage>();
        manage.saves = AddSaves(menu);
        AddText(menu, "Top score:");
        manage.topScoreui = AddText(menu, "");
        AddButton(menu, "Start", manage.StartGame);
        AddButton(menu, "Reset", manage.ResetScore);
        AddButton(menu, "Exit", manage.GameExit);
    }

    static void BuildMain()
    {
        // Leaves room for spawns outside enemyManage's deadzone of 5 around the ship.
        AddCamera(10);

        GameObject controller = new GameObject("GameController") { tag = "GameController" };
        GameManage game = controller.AddComponent<GameManage>();
        game.saves = AddSaves(controller);
        // 0 is the game-over sound, 1 the hurt sound.
        controller.AddComponent<AudioSource>();
        controller.AddComponent<AudioSource>();
        game.HP_textui = AddText(controller, "");
        game.Points_textui = AddText(controller, "");
        game.gameOverScreen = new GameObject("GameOverScreen");
        game.gameOverScreen.SetActive(false);
        AddText(game.gameOverScreen, "Game Over");
        AddButton(game.gameOverScreen, "Restart", game.GameRestart);
        AddButton(game.gameOverScreen, "Menu", game.GameEnd);

        GameObject thrust = Host.Prefab(new GameObject("thrust"));
        particleScript particle = thrust.AddComponent<particleScript>();
        particle.ps = thrust.AddComponent<ParticleSystem>();

        GameObject player = new GameObject("Player") { tag = "Player" };
        playermoveinput move = player.AddComponent<playermoveinput>();
        move.r = AddBody(player);
        move.jumpsound = player.AddComponent<AudioSource>();
        move.moveSpeed = 5;
        move.angularSpeed = 5;
        move.breakforce = 5;
        player.AddComponent<ParticleManage>().ps = particle.ps;

        enemyManage enemies = new GameObject("EnemyManager") { tag = "EnemyManager" }.AddComponent<enemyManage>();
        enemies.player = player;
        enemies.enemy_y = Host.Prefab(new GameObject("enemy_y"));
        enemies.enemy_y.AddComponent<enemyscript_yellow>().r = AddBody(enemies.enemy_y);
        enemies.enemy_o = Host.Prefab(new GameObject("enemy_o"));
        enemies.enemy_o.AddComponent<enemyscript_orange>().r = AddBody(enemies.enemy_o);
        enemies.enemy_o.AddComponent<DestroyOffScreen>();
        enemies.enemy_r = Host.Prefab(new GameObject("enemy_r"));
        enemies.enemy_r.AddComponent<enemyscript_red>().r = AddBody(enemies.enemy_r);

        FoodManage food = new GameObject("FoodManager").AddComponent<FoodManage>();
        food.foodHP = AddPickup("foodHP", out Rigidbody2D r, out ParticleSystem ps);
        FoodScriptHP hp = food.foodHP.AddComponent<FoodScriptHP>();
        hp.r = r;
        hp.ps = ps;
        food.foodPoints = AddPickup("foodPoints", out r, out ps);
        FoodScriptPoints points = food.foodPoints.AddComponent<FoodScriptPoints>();
        points.r = r;
        points.ps = ps;
    }

    static void AddCamera(float size)
    {
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>().orthographicSize = size;
    }

    /// <summary>
    /// Unity's serializer gives a [Serializable] field a new SaveData, so a first run shows 0.
    /// </summary>
    static SaveManage AddSaves(GameObject go)
    {
        SaveManage saves = go.AddComponent<SaveManage>();
        saves.data = new SaveData();
        return saves;
    }

    static Text AddText(GameObject go, string text)
    {
        Text t = go.AddComponent<Text>();
        t.text = text;
        return t;
    }

    static void AddButton(GameObject go, string label, Action onClick)
    {
        Button button = go.AddComponent<Button>();
        button.label = label;
        button.onClick = onClick;
    }

    /// <summary>
    /// A body, a circle collider and a blank 1 x 1 sprite.
    /// </summary>
    static Rigidbody2D AddBody(GameObject go)
    {
        go.AddComponent<Collider2D>();
        go.AddComponent<SpriteRenderer>();
        return go.AddComponent<Rigidbody2D>();
    }

    /// <summary>
    /// A pickup prefab whose damping brings the fall to a stop, which is what landing waits for.
    /// </summary>
    static GameObject AddPickup(string name, out Rigidbody2D r, out ParticleSystem ps)
    {
        GameObject pickup = Host.Prefab(new GameObject(name));
        r = AddBody(pickup);
        r.linearDamping = 4;
        pickup.GetComponent<Collider2D>().isTrigger = true;
        ps = pickup.AddComponent<ParticleSystem>();
        return pickup;
    }

    /// <summary>
    /// A button on screen by its label, or null.
    /// </summary>
    public static Button FindButton(string label) =>
        Host.Objects.Where(o => o.activeSelf).SelectMany(o => o.transform.GetComponents<Button>()).FirstOrDefault(b => b.label == label);

    /// <summary>
    /// The running scene, each Text and button on screen, and each object with a sprite or a playing
    /// particle system by name, position and heading.
    /// </summary>
    public static string Describe()
    {
        GameObject[] shown = Host.Objects.Where(o => o.activeSelf).ToArray();
        return string.Join(" | ", new[] { SceneManager.GetActiveScene().name }
            .Concat(shown.SelectMany(o => o.transform.GetComponents<Text>()).Select(t => t.text))
            .Concat(shown.SelectMany(o => o.transform.GetComponents<Button>()).Select(b => "[" + b.label + "]"))
            .Concat(shown.Where(o => o.GetComponent<SpriteRenderer>() != null || o.GetComponent<ParticleSystem>()?.isPlaying == true)
                .Select(o => $"{o.name} ({o.transform.position.x:0.0}, {o.transform.position.y:0.0}) {o.transform.rotation.eulerAngles.z:0.0}")));
    }
}

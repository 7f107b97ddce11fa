/*
 * Holds the player's health and score and shows both in two text labels. While the game is active
 * it adds one point per second. It ends the game when health drops to zero or Escape is pressed.
 * Pickups and enemies change the values through ChangeHP and ChangePoints. On game over it plays a
 * sound, shows the game over screen, destroys the player and the enemy manager, and saves the
 * score if it beats the stored top score.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.SceneManagement;

public class GameManage : MonoBehaviour
{
    public int hp = 5;
    public int points;

    public Text HP_textui;
    public Text Points_textui;

    public float timer;

    /// <summary>
    /// Turning this off stops scoring and keeps GameOver from running again on later frames.
    /// </summary>
    private bool gameActive = true;
    public GameObject gameOverScreen;

    public SaveManage saves;

    public AudioSource[] sounds;
    void Start()
    {
        points = 0;

        hp = 5;
        Points_textui.text = "Points: " + points;
        HP_textui.text = "Health: " + hp;

        gameOverScreen.SetActive(false);

        // Loads the stored top score now so GameOver can compare against it.
        saves.LoadGameDataJSON();

        // Replaces any assigned array with this object's AudioSources in component order. Index 0
        // is the game over sound and index 1 is the hurt sound, so at least two are needed.
        sounds = GetComponents<AudioSource>();
        
    }

    // Update is called once per frame
    void Update()
    {
        if (gameActive)
        {

            if (hp <= 0 || Input.GetKeyDown(KeyCode.Escape))
            {
                GameOver();
            }

            // Leftover time is dropped when the timer resets, so each point costs at least one
            // full second.
            if (timer < 1f)
            {
                timer += Time.deltaTime;
            }
            else
            {
                timer = 0;
                points += 1;
                Points_textui.text = "Points: " + points;
            }
        }
    }

    [ContextMenu("Change HP")]
    public void ChangeHP(int change)
    {
        // Any negative change plays the hurt sound. Health may go below zero, and game over is
        // then triggered on the next Update.
        if(change < 0)
        {
            Hurt();
        }
        hp = hp + change;
        HP_textui.text = "Health: " + hp;
    }

    public void ChangePoints(int change)
    {
        if (change < 0)
        {
            Hurt();
        }
        points = points + change;
        Points_textui.text = "Points: " + points;
    }

    private void Hurt()
    {
        sounds[1].Play();
    }



    [ContextMenu("Restart the Game")]
    public void GameEnd()
    {
        SceneManager.LoadScene("Menu");
    }

    public void GameOver()
    {
        sounds[0].Play();
        gameActive = false;
        gameOverScreen.SetActive(true);
        Destroy(GameObject.FindGameObjectWithTag("Player"));
        Destroy(GameObject.FindGameObjectWithTag("EnemyManager"));

        // An equal score does not overwrite the saved top score.
        if(points > saves.data.TopScore)
        {
            saves.SaveGameDataJSON(points);
        }
    }

    public void GameRestart()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}

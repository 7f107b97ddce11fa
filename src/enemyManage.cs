/*
 * Spawns waves of three enemy types every spawnRate seconds. It raises difficulty by one every
 * diffJumpRate seconds. Difficulty decides how many of each type a wave contains. Positions are
 * random within 90% of the screen but kept away from the player on both axes.
 */
using UnityEngine;

public class enemyManage : MonoBehaviour
{
    public int spawnRate = 5;
    private float spawnTimer;
    public GameObject enemy_y;
    public GameObject enemy_o;
    public GameObject enemy_r;
    public GameObject player;
    public int diffJumpRate = 10;
    private float diffJumpTimer;

    public float spawnDeadzone = 5f;

    private Camera mainCamera;

    private Vector2 screenBounds;

    public int difficulty;

    void Start()
    {
        mainCamera = Camera.main;
        screenBounds = mainCamera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, mainCamera.transform.position.z));
        // Shrinking both half-extents by 10% keeps spawns away from the screen edges.
        screenBounds.x *= 0.9f;
        screenBounds.y *= 0.9f;
        difficulty = 1;
    }

    // Update is called once per frame
    void Update()
    {

        if (spawnTimer < spawnRate)
        {
            spawnTimer += Time.deltaTime;

        }
        else
        {
            spawnTimer = 0;
            // Yellow spawns as many enemies as the difficulty from 1 to 5, five from 6 to 9, and
            // none from 10 on.
            if (difficulty < 10)
            {
                if (difficulty > 5)
                {
                    spawnMult(enemy_y, 5);
                }
                else
                {
                    spawnMult(enemy_y, difficulty);
                }
            }

            // Orange covers difficulty 4 to 11: one to four enemies at 4 to 7, then five. For
            // example, difficulty 5 gives 5 yellow and 2 orange.
            if (difficulty < 12 && difficulty > 3)
            {
                if (difficulty > 7)
                {
                    spawnMult(enemy_o, 5);
                }
                else
                {
                    spawnMult(enemy_o, difficulty - 3);
                }
            }

            // Red starts at 11 with difficulty - 10 enemies and caps at 5 from 16 on, so it never
            // stops.
            if (difficulty > 10)
            {
                if (difficulty > 15)
                {
                    spawnMult(enemy_r, 5);
                }
                else
                {
                    spawnMult(enemy_r, difficulty - 10);
                }
            }

        }



        // With the default of 10, difficulty reaches 4 after about 30 seconds and 11 after about
        // 100.
        if (diffJumpTimer < diffJumpRate)
        {
            diffJumpTimer += Time.deltaTime;
        }
        else
        {
            diffJumpTimer = 0;
            difficulty++;
        }


    }

    






    void spawn(GameObject enemy)
    {

        Vector3 spawnPos = new Vector3(Random.value * (screenBounds.x * 2) - screenBounds.x, Random.value * (screenBounds.y * 2) - screenBounds.y, 0);

        // The player reference must be assigned, or spawning cannot read its position.
        Vector3 playerPos = player.transform.position;
        while (true)
        {
            // A position is rejected while either coordinate lies within spawnDeadzone of the
            // player's, and the loop rolls that coordinate again and checks both once more.
            if (spawnPos.x > playerPos.x - spawnDeadzone && spawnPos.x < playerPos.x + spawnDeadzone)
            {
                spawnPos.x = Random.value * (screenBounds.x * 2) - screenBounds.x;
                continue;
            }
            if (spawnPos.y > playerPos.y - spawnDeadzone && spawnPos.y < playerPos.y + spawnDeadzone)
            {
                spawnPos.y = Random.value * (screenBounds.y * 2) - screenBounds.y;
                continue;
            }
            break;
        }
        // Enemies take the manager's own rotation; the enemy types shown change their heading
        // after spawning.
        Instantiate(enemy, spawnPos, transform.rotation);

    }

    void spawnMult(GameObject enemy, int number)
    {
        for (int i = 0; i < number; i++)
        {
            spawn(enemy);
        }
    }
}

/*
 * Periodically drops one food pickup from just above the top edge of the screen, at a random
 * horizontal position. Each drop is a health pickup about 30% of the time and a points pickup
 * otherwise. After every drop the wait until the next one is rolled again.
 */
using UnityEngine;

public class FoodManage : MonoBehaviour
{

    public GameObject foodHP;
    public GameObject foodPoints;

    public float randtime;

    public float timer;

    private Camera mainCamera;

    private Vector2 screenBounds;

    

    void Start()
    {
        mainCamera = Camera.main;
        screenBounds = mainCamera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, mainCamera.transform.position.z));
        // Shrinking the half-width by 10% keeps drops away from the side edges.
        screenBounds.x *= 0.9f;
        randtime = 20f;
        // With zero here and timer starting at 0, the first Update drops food at once.
        randtime = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        if (timer < randtime)
        {
            timer += Time.deltaTime;

        }
        else
        {
            // Values run from 0 to 100, so above 70 is roughly a 30% chance.
            float randomValue = Random.value * 100;
            // random spawn

            Vector3 spawnPos = new Vector3(Random.value * (screenBounds.x * 2) - screenBounds.x, screenBounds.y + 1, 0);

            // spawn food

            if (randomValue > 70)
            {
                Instantiate(foodHP, spawnPos, Quaternion.identity);
            }
            else
            {
                Instantiate(foodPoints, spawnPos, Quaternion.identity);
            }

            // next spawn time
            randtime = Random.value * 10 + 15;

            timer = 0;
        }
    }
}

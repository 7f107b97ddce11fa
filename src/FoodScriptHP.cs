/*
 * Health pickup that falls at a random speed and is held inside the screen vertically by
 * LateUpdate. Once its downward velocity stops, it counts as landed, plays its particles and
 * starts a random despawn countdown. Touching the player after landing gives one health point and
 * removes the pickup.
 */
using UnityEngine;

public class FoodScriptHP : MonoBehaviour
{


    public GameManage Gmanager;
    public float timeInterval = 10;
    public float minTime = 10;

    public Rigidbody2D r;
    public ParticleSystem ps;
    public bool landed;

    public float timer;
    public float despawnTime;

    private Camera mainCamera;

    private Vector2 screenBounds;

    void Start()
    {
        Gmanager = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManage>();

        mainCamera = Camera.main;
        screenBounds = mainCamera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, mainCamera.transform.position.z));

        // Gives a starting fall speed between 10 and 70 units per second downward.
        r.linearVelocityY = Random.value * -60 - 10;

        // With the defaults this lies between 10 and 20 seconds after landing.
        despawnTime = Random.value*timeInterval + minTime;

    }

    // Update is called once per frame
    void Update()
    {
        if (!landed)
        {
            // A small tolerance lets a velocity near zero count as stopped.
            if (r.linearVelocityY >= -0.01)
            {
                ps.Play();
                landed = true;
            }
        }
        else
        {
            if (timer < despawnTime)
            {
                timer += Time.deltaTime;
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }

    private void LateUpdate()
    {
        Vector3 viewPos = transform.position;
        // Keeps the pickup one unit inside the top and bottom edges. A drop spawned above the
        // screen is snapped to just below the top on its first frame.
        viewPos.y = Mathf.Clamp(transform.position.y, -screenBounds.y + 1, screenBounds.y - 1);
        transform.position = viewPos;
    }


    private void OnTriggerEnter2D(Collider2D collision)
    {
        // While falling, the pickup touches the player with no effect.
        if (landed && collision.gameObject.CompareTag("Player"))
        {
            Gmanager.ChangeHP(1);
            Destroy(gameObject);
        }
    }
}

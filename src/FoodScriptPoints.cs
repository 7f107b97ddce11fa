/*
 * Points pickup with the same fall, landing and despawn cycle as the health pickup. After it
 * lands, touching the player adds five points and removes it. The vertical clamp in LateUpdate
 * keeps it one unit inside the top and bottom screen edges.
 */
using UnityEngine;

public class FoodScriptPoints : MonoBehaviour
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

        // Starting velocity is between -70 and -10, so the pickup always begins moving down.
        r.linearVelocityY = Random.value * -60 - 10;

        // Despawn delay is minTime plus up to timeInterval seconds, which is 10 to 20 with the
        // defaults.
        despawnTime = Random.value * timeInterval + minTime;

    }

    // Update is called once per frame
    void Update()
    {

        if (!landed)
        {
            // Landing is detected when the fall stops, for example when the clamp or a collider
            // holds it in place.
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
                // The countdown only advances after landing, so the time spent falling does not
                // count.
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
        viewPos.y = Mathf.Clamp(transform.position.y, -screenBounds.y + 1, screenBounds.y - 1);
        transform.position = viewPos;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(landed && collision.gameObject.CompareTag("Player"))
        {
            // A positive change adds to the score without playing the hurt sound.
            Gmanager.ChangePoints(5);
            Destroy(gameObject);
        }
    }
}

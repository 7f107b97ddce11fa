using UnityEngine;

/// <summary>
/// Every pauseTime seconds turns toward the player and launches at speed 10, keeping that course
/// between turns.
/// </summary>
public class enemyscript_red : MonoBehaviour
{
    public int pauseTime = 3;
    private float timer;
    public Rigidbody2D r;

    public GameObject player;
    public GameManage Gmanager;

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        // Looked up at runtime because spawned prefabs cannot hold scene references.
        Gmanager = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManage>();
        player = GameObject.FindGameObjectWithTag("Player");

    }

    // Update is called once per frame
    void Update()
    {
        if(timer < pauseTime)
        {
            timer += Time.deltaTime;
            return;
        }

        timer = 0;

        // look at and move to player

        transform.rotation = Quaternion.LookRotation(Vector3.forward, player.transform.position - transform.position);

        r.linearVelocity = transform.up.normalized * 10f;
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            Gmanager.ChangeHP(-1);
            Destroy(this.gameObject);
        }
    }
}

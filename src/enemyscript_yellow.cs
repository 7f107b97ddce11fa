using UnityEngine;

/// <summary>
/// Creeps at speed 1 after pauseTime and removes itself after destoryTime seconds, hit or not.
/// </summary>
public class enemyscript_yellow : MonoBehaviour
{

    public int pauseTime = 1;
    public int destoryTime = 3;
    private float timer;
    public Rigidbody2D r;


    public GameManage Gmanager;

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {

        r.SetRotation(Random.rotation);
        Gmanager = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManage>();

    }

    // Update is called once per frame
    void Update()
    {

        // Timer keeps counting, so destoryTime is measured from spawn, not from the end of the
        // pause.
        timer += Time.deltaTime;
        if (timer > pauseTime)
        {
            r.linearVelocity = transform.up.normalized * 1f;
        }

        if (timer > destoryTime)
        {
            Destroy(gameObject);
        }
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

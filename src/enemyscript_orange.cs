using UnityEngine;

/// <summary>
/// Drifts still for pauseTime seconds, then flies straight along its random heading at speed 10.
/// </summary>
public class enemyscript_orange : MonoBehaviour
{
    public int pauseTime = 2;
    private float timer;
    public Rigidbody2D r;

    public GameManage Gmanager;

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {

        // Random.rotation is a 3D quaternion; only its z angle is used by the 2D body.
        r.SetRotation(Random.rotation);
        Gmanager = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManage>();

    }

    // Update is called once per frame
    void Update()
    {
        if(timer < pauseTime)
        {
            timer += Time.deltaTime;
            return;
        }

        // Set every frame after the pause, so collisions cannot slow it down.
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

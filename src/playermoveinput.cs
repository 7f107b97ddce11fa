/*
 * Drives the player's rigidbody from the keyboard. W or Up sets the velocity straight along the
 * facing direction and plays a sound. S or Down raises linear damping while held, and releasing
 * the key resets it to the base value. A and D add or subtract angular velocity. LateUpdate then
 * clamps the position so the sprite stays on screen.
 */
using UnityEngine;
using UnityEngine.UIElements;

public class playermoveinput : MonoBehaviour
{


    public Rigidbody2D r;

    public int angularSpeed;

    public int moveSpeed;

    public float breakforce;

    private Camera mainCamera;

    private Vector2 screenBounds;

    private float objectWidth;
    private float objectHeight;
    private readonly float padding;

    public float baseBreakforce = 1f;

    public AudioSource jumpsound;

    void Start()
    {
        transform.position = Vector3.zero;
        r.linearVelocity = Vector2.zero;

        mainCamera = Camera.main;
        // Gives the world-space top-right corner; the clamps use it as a symmetric limit around
        // the origin.
        screenBounds = mainCamera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, mainCamera.transform.position.z));

        // Without a SpriteRenderer the half-sizes stay 0 and the clamp uses the bare screen edges.
        if (TryGetComponent<SpriteRenderer>(out SpriteRenderer rend))
        {
            objectWidth = rend.bounds.extents.x;
            objectHeight = rend.bounds.extents.y;
        }
    }

    // Update is called once per frame
    void Update()
    {


        if(Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.UpArrow))
        {
            // Velocity is replaced rather than added to, so earlier motion is discarded on each
            // press.
            r.linearVelocity = transform.up.normalized * moveSpeed;
            jumpsound.Play();
        }

        if (Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow))
        {
            // Damping grows by breakforce per second held; with breakforce 2 and the base of 1, it
            // reaches 4 after 1.5 seconds.
            r.linearDamping += breakforce * Time.deltaTime;
        }
        else
        {
            r.linearDamping = baseBreakforce;
        }


        if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
        {
            // Added on every frame the key is held; holding both turn keys cancels out.
            r.angularVelocity = r.angularVelocity + angularSpeed;
        }

        if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
        {
            r.angularVelocity = r.angularVelocity - angularSpeed;
        }
    }

    private void LateUpdate()
    {
        Vector3 viewPos = transform.position;
        // Insets each limit by the sprite's half-size so the whole sprite, not just its centre,
        // stays inside.
        viewPos.x = Mathf.Clamp(viewPos.x, -screenBounds.x + objectWidth + padding, screenBounds.x - objectWidth - padding);
        viewPos.y = Mathf.Clamp(viewPos.y, -screenBounds.y + objectHeight + padding, screenBounds.y - objectHeight - padding);
        transform.position = viewPos;
    }
}

using UnityEngine;

public class particleScript : MonoBehaviour
{

    public GameObject player;

    public ParticleSystem ps;

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        // Placed one unit along the player's up axis and turned 115 degrees from the player's
        // heading around z.
        transform.SetPositionAndRotation(player.transform.position + player.transform.up * 1f,  Quaternion.Euler(new Vector3(0, 0, player.transform.rotation.eulerAngles.z - 115)));
        ps.Play();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

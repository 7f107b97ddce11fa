using UnityEngine;

/// <summary>
/// Creates a thrust particle effect each time a thrust key is pressed, matching the player's thrust
/// input.
/// </summary>
public class ParticleManage : MonoBehaviour
{
    public ParticleSystem ps;
    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.UpArrow))
        {
            Instantiate(ps);
        }
    }
}

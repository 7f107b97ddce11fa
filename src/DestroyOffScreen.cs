/*
 * Removes its game object as soon as no camera renders it.
 */
using UnityEngine;

public class DestroyOffScreen : MonoBehaviour
{
    private void OnBecameInvisible()
    {
        Destroy(gameObject);
    }
}

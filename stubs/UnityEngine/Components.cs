// Stand-in for Unity's engine, written for this project: the components that the scripts use. There is
// no rendering, sound or collision response: each keeps the state that the frame loop and scripts read.
using System;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 linearVelocity;
        public float linearDamping;
        public float angularVelocity;

        public float linearVelocityY
        {
            get => linearVelocity.y;
            set => linearVelocity.y = value;
        }

        /// <summary>
        /// A 2D body keeps only the z angle.
        /// </summary>
        public void SetRotation(Quaternion rotation) => transform.rotation = Quaternion.Euler(new Vector3(0, 0, rotation.eulerAngles.z));
    }

    /// <summary>
    /// A circle around its object.
    /// </summary>
    public class Collider2D : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;
    }

    public class Collision2D
    {
        public Collision2D(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; }
    }

    public class SpriteRenderer : Component
    {
        public Vector2 size = new Vector2(1, 1);
        internal bool isVisible;

        public Bounds bounds => new Bounds { center = transform.position, extents = (Vector3)size * 0.5f };
    }

    /// <summary>
    /// Orthographic: sees orthographicSize up and down from its position, and that times
    /// Screen.width / Screen.height to either side.
    /// </summary>
    public class Camera : Component
    {
        public float orthographicSize = 5;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 centre = transform.position;
            float halfWidth = orthographicSize * Screen.width / Screen.height;
            return new Vector3(centre.x + (2 * position.x / Screen.width - 1) * halfWidth, centre.y + (2 * position.y / Screen.height - 1) * orthographicSize, centre.z + position.z);
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }

    /// <summary>
    /// There is no speaker here: Play logs which object's source played, by its index among that
    /// object's sources.
    /// </summary>
    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Debug.Log($"Sound: {gameObject.name} AudioSource {Array.IndexOf(GetComponents<AudioSource>(), this)}");
        }
    }

    /// <summary>
    /// A menu entry of Unity's editor: declared, no effect.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class ContextMenu : Attribute
    {
        public ContextMenu(string itemName)
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.UIElements
{
    /// <summary>
    /// Lets `using UnityEngine.UIElements;` resolve; nothing in it is called.
    /// </summary>
    internal static class Namespace
    {
    }
}

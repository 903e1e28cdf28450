// Stand-ins for the engine's built-in components (Animator, CanvasGroup, Camera, colliders) and assets
// (Sprite, Texture2D): plain state, no rendering.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private List<string> setBools = new List<string>();
        public bool GetBool(string name) { return setBools.Contains(name); }
        public void SetBool(string name, bool value) { setBools.Remove(name); if (value) setBools.Add(name); }

        /// <summary>The state machine has two states: "Open" while IsOpen is set, "Closed" otherwise.</summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(GetBool("IsOpen") ? "Open" : "Closed"); }
    }

    public struct AnimatorStateInfo
    {
        private readonly string state;
        internal AnimatorStateInfo(string state) { this.state = state; }
        public bool IsName(string name) { return name == state; }
    }

    public class CanvasGroup : Component
    {
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        /// <summary>Reads the size from a PNG header.</summary>
        public bool LoadImage(byte[] data)
        {
            // JPG data, which Unity also loads, gives false here and leaves the size unchanged;
            // PNG pixels are never decoded.
            if (data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
            width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            return true;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        /// <summary>
        /// This stub drops the pivot, which Unity keeps on the sprite.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect }; }
    }

    /// <summary>An orthographic camera over the whole screen.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>
        /// This stub returns any camera found. Unity returns the first enabled camera tagged
        /// MainCamera.
        /// </summary>
        public static Camera main { get { return FindObjectOfType<Camera>(); } }

        private float Scale { get { return Screen.height / (2 * orthographicSize); } }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 d = p - transform.position;
            return new Vector3(Screen.width / 2f + d.x * Scale, Screen.height / 2f + d.y * Scale, d.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 s = WorldToScreenPoint(p);
            return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) / Scale, c.y + (p.y - Screen.height / 2f) / Scale, c.z + p.z);
        }
    }

    public class Collider2D : Behaviour { }

    /// <summary>A box around its transform's position.</summary>
    public class BoxCollider : Behaviour
    {
        public Vector3 size = Vector3.one;
    }
}

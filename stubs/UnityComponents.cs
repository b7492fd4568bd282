// Stand-ins for the Unity components that the scripts only set and read (UnityEngine): animation,
// sound, sprites, materials and canvas renderers hold plain data; nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal string state;

        public bool IsName(string name) => name == state;
    }

    public class Animator : Behaviour
    {
        /// <summary>The last trigger set; read by the host.</summary>
        public string currentState { get; private set; } = "";

        public void SetTrigger(string name) => currentState = name;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = currentState };

        public bool IsInTransition(int layerIndex) => false;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Material : Object
    {
        private readonly Dictionary<string, float> mFloats;

        public Material(string name)
        {
            this.name = name;
            mFloats = new Dictionary<string, float>();
        }

        public Material(Material source)
        {
            name = source.name;
            mFloats = new Dictionary<string, float>(source.mFloats);
        }

        public void SetFloat(string name, float value) => mFloats[name] = value;

        public float GetFloat(string name) => mFloats.TryGetValue(name, out var value) ? value : 0;
    }

    public class MeshRenderer : Component
    {
        public Material sharedMaterial;
        private bool mOwnsMaterial;

        /// <summary>The renderer's own copy of its material, made on first use.</summary>
        public Material material
        {
            get
            {
                if (!mOwnsMaterial)
                {
                    sharedMaterial = new Material(sharedMaterial);
                    mOwnsMaterial = true;
                }
                return sharedMaterial;
            }
        }
    }

    public class CanvasRenderer : Component
    {
        private Color mColor = new Color(1, 1, 1, 1);

        public void SetColor(Color color) => mColor = color;

        public Color GetColor() => mColor;
    }
}

// Plain stand-in for Unity's art and sound: assets and the components that would draw or play them.
// Nothing is drawn or heard; each keeps its state.
using System;

namespace UnityEngine
{
    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class RenderTexture : Texture { }

    public class Sprite : Object { }

    public class Shader : Object { }

    public class AudioClip : Object { }

    public class Material : Object
    {
        public Texture mainTexture { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class Renderer : Component
    {
        [SerializeField] private Material m_Material;

        /// <summary>
        /// Returns the stored material itself, unlike Unity, which gives the renderer its own copy
        /// on first access.
        /// </summary>
        public Material material
        {
            get
            {
                if (m_Material == null)
                    m_Material = new Material();
                return m_Material;
            }
            set { m_Material = value; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        [SerializeField] private Sprite m_Sprite;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }
    }

    public class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip m_Clip;
        [SerializeField] private float m_Volume = 1f;

        public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
        public float volume { get { return m_Volume; } set { m_Volume = value; } }
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        /// <summary>
        /// Empty in this stub, so no sound plays, unlike Unity, which plays the clip once scaled by
        /// volumeScale.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
        }
    }

    public class Animation : Behaviour
    {
        public int playCount { get; private set; }

        public bool Play()
        {
            playCount++;
            return true;
        }
    }

    public class ParticleSystem : Component
    {
        [SerializeField] private float m_StartSize = 1f;

        public float startSize { get { return m_StartSize; } set { m_StartSize = value; } }
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }
}

// Stand-in for the Unity engine, not the engine: the built-in components and assets that the
// game's scripts use. No physics, renderer or sound runs; they hold what the scripts set.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// No physics: the body keeps the velocity it is given; a force changes it at mass 1 in the
	/// physics step that follows the scripts' Update.
	/// </summary>
	public class Rigidbody : Component
	{
		private Vector3 force;

		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool useGravity = true;

		public void AddForce(float x, float y, float z)
		{
			force += new Vector3(x, y, z);
		}

		internal void step()
		{
			velocity += force * Time.deltaTime;
			force = new Vector3(0f, 0f, 0f);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class Renderer : Component
	{
		private Material m_material = new Material();
		internal bool ownMaterial;

		public bool enabled = true;

		/// <summary>
		/// The first read gives this renderer its own copy of its material.
		/// </summary>
		public Material material
		{
			get
			{
				if (!ownMaterial)
				{
					m_material = new Material(m_material);
					ownMaterial = true;
				}
				return m_material;
			}
			set
			{
				m_material = value;
				ownMaterial = false;
			}
		}
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
		public float range = 10f;
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
	}

	public class AudioListener : Behaviour
	{
	}

	/// <summary>
	/// Plays nothing: the clips it was asked to play are kept for the host to read.
	/// </summary>
	public class AudioSource : Behaviour
	{
		private float m_volume = 1f;

		public List<AudioClip> played = new List<AudioClip>();

		public float volume
		{
			get { return m_volume; }
			set { m_volume = System.Math.Max(0f, System.Math.Min(1f, value)); }
		}

		public void PlayOneShot(AudioClip clip)
		{
			played.Add(clip);
		}
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class Shader : Object
	{
		public static Shader Find(string name)
		{
			return new Shader { name = name };
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Shader shader;

		internal Material()
		{
		}

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
			shader = source.shader;
		}
	}

	public class Texture : Object
	{
		public int width;
		public int height;
		public int anisoLevel = 1;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class MovieTexture : Texture
	{
		public float duration;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}
}

// Stand-in for UnityEngine's engine components (SpriteRenderer, Camera, AudioSource, AudioListener, Animator, ParticleSystem): plain state, nothing drawn or played.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
	}

	public class Camera : Behaviour
	{
		public RenderTexture targetTexture { get; set; }

		// Width over height of the target texture, or of the screen.
		public float aspect => this.targetTexture != null
			? (float)this.targetTexture.width / this.targetTexture.height
			: (float)Screen.width / Screen.height;

		// The first enabled camera on an active object tagged "MainCamera", as in Unity; null when there is none.
		public static Camera main
		{
			get
			{
				foreach (GameObject go in EngineHost.SceneObjects())
				{
					if (go.activeInHierarchy && go.CompareTag("MainCamera"))
					{
						Camera cam = go.GetComponent<Camera>();
						if (cam != null && cam.enabled)
						{
							return cam;
						}
					}
				}
				return null;
			}
		}

		public void Render()
		{
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }

		public void Play()
		{
		}
	}

	public class AudioListener : Behaviour
	{
	}

	public class Animator : Behaviour
	{
		public void Play(string stateName)
		{
		}
	}

	public class ParticleSystem : Component
	{
		public bool isEmitting { get; private set; }

		public void Play()
		{
			this.isEmitting = true;
		}

		public void Stop()
		{
			this.isEmitting = false;
		}
	}
}

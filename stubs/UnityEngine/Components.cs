// Stand-in for the Unity engine (not rebuilt here): the components and assets that the scripts use,
// keeping the state they set so that it can be read back. Nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine {
	public class Collider : Component {
		public bool enabled = true;
	}

	public class Renderer : Component {
		public bool enabled = true;
		Material ownMaterial;

		public Material material {
			get { return ownMaterial ??= new Material { name = gameObject.name }; }
			set { ownMaterial = value; }
		}

		internal override Component Copy () {
			var c = (Renderer)base.Copy ();
			c.ownMaterial = ownMaterial?.Copy ();
			return c;
		}
	}

	public class Material : Object {
		Dictionary<string, Color> colors = new Dictionary<string, Color> ();
		Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D> ();

		public Color color { get { return GetColor ("_Color"); } set { SetColor ("_Color", value); } }
		public Texture2D mainTexture { get { return GetTexture ("_MainTex"); } set { SetTexture ("_MainTex", value); } }

		/// <summary>White where the colour was never set.</summary>
		public Color GetColor (string name) { return colors.TryGetValue (name, out Color c) ? c : new Color (1, 1, 1); }
		public void SetColor (string name, Color value) { colors[name] = value; }
		public Texture2D GetTexture (string name) { return textures.TryGetValue (name, out Texture2D t) ? t : null; }
		public void SetTexture (string name, Texture2D value) { textures[name] = value; }

		internal Material Copy () {
			return new Material { name = name, colors = new Dictionary<string, Color> (colors), textures = new Dictionary<string, Texture2D> (textures) };
		}
	}

	public class Texture2D : Object {
		public int width, height;

		public Texture2D (int width, int height) {
			this.width = width;
			this.height = height;
		}
	}

	public class TextAsset : Object {
		public string text;
	}

	public class TextMesh : Component {
		public string text;
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public bool isPlaying;
		/// <summary>Not Unity's: the clip of the last PlayOneShot, which isPlaying does not show.</summary>
		public AudioClip lastOneShot;

		public void Play () { isPlaying = true; }
		public void PlayDelayed (float delay) { isPlaying = true; }
		public void Stop () { isPlaying = false; }
		public void PlayOneShot (AudioClip clip) { lastOneShot = clip; }
	}

	public class Animation : Behaviour {
		string playing;

		public void CrossFade (string animation) { playing = animation; }
		public bool IsPlaying (string name) { return playing == name; }
	}

	public class Rigidbody : Component {
		public Vector3 velocity;

		/// <summary>One physics step (0.02 s) of the force on a mass of 1.</summary>
		public void AddForce (Vector3 force) { velocity += force * 0.02f; }
	}

	public class Camera : Behaviour {
		/// <summary>The first active camera tagged MainCamera.</summary>
		public static Camera main { get { return GameObject.FindGameObjectWithTag ("MainCamera")?.GetComponent<Camera> (); } }
	}

	public class Canvas : Behaviour {
		/// <summary>Nothing is drawn here, so there is nothing to update.</summary>
		public static void ForceUpdateCanvases () {
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text;
	}

	public class Button : Behaviour {
		public bool interactable = true;
	}
}

// A plain stand-in for the engine, which can't be had here: animation parameters, sounds and textures.
// Nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>Keeps integer parameters by name.</summary>
	public class Animator : Behaviour {
		Dictionary<string, int> integers = new Dictionary<string, int> ();

		public void SetInteger (string name, int value) {
			integers [name] = value;
		}

		public int GetInteger (string name) {
			int value;
			integers.TryGetValue (name, out value);
			return value;
		}
	}

	/// <summary>A blank clip that lasts length seconds.</summary>
	public class AudioClip : Object {
		public float length;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float pitch = 1;
		float playingUntil = -1;

		/// <summary>True for the clip's length in game time after Play.</summary>
		public bool isPlaying { get { return Time.time < playingUntil; } }

		public void Play () {
			playingUntil = Time.time + (clip ? clip.length : 0);
		}
	}

	public class Texture : Object {
	}

	/// <summary>A blank texture.</summary>
	public class Texture2D : Texture {
	}
}

// A plain stand-in for the engine, which can't be had here: the UI's event system, the UI namespace
// and the standard assets' camera effect. Nothing is drawn.
namespace UnityEngine.EventSystems {
	public class EventSystem : MonoBehaviour {
		public static EventSystem current;
		/// <summary>Set by the host while the pointer is over a UI element.</summary>
		public bool pointerOverUI;

		public EventSystem () {
			current = this;
		}

		public bool IsPointerOverGameObject () {
			return pointerOverUI;
		}
	}
}

namespace UnityEngine.UI {
	/// <summary>A UI button; its message is sent by the host.</summary>
	public class Button : MonoBehaviour {
	}
}

namespace UnityStandardAssets.ImageEffects {
	/// <summary>The camera's fisheye effect: only its strengths are kept.</summary>
	public class Fisheye : UnityEngine.MonoBehaviour {
		public float strengthX, strengthY;
	}
}

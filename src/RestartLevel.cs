/*
 * Reloads the currently loaded scene by its build index when Restart is called.
 */
using UnityEngine;

public class RestartLevel : MonoBehaviour {

	void Restart () {
		Application.LoadLevel (Application.loadedLevel);
	}
}

using UnityEngine;

public class ChangeTagAfter : MonoBehaviour {

	public float speed;
	public int direction; //0 links, 1 rechts
	public GameObject whoShotIt;

	void Update () {
		if (direction == 0) {
			transform.position += Vector3.left * Time.deltaTime * speed;
		} else {
			transform.position += Vector3.right * Time.deltaTime * speed;
		}
	}

	/// <summary>
	/// Turns deadly once it has left the shooter, so it can't kill the one that fired it.
	/// </summary>
	void OnTriggerExit (Collider other) {
		if (other.gameObject == whoShotIt) {
			gameObject.tag = "Spikes";
		}
	}
}

using UnityEngine;

public class CanvasScriptMine : MonoBehaviour {

	public bool playerStatusCanChange;

	/// <summary>
	/// Flipped each time a super form spawns.
	/// </summary>
	public void SwitchplayerStatusCanChange () {
		playerStatusCanChange = !playerStatusCanChange;
	}
}

/*
 * Draws a full-screen texture whose alpha changes by fadeDir × fadeSpeed per second, clamped to
 * 0–1. It starts opaque and fades in after each level load. BeginFade(1) fades it out and returns
 * fadeSpeed.
 */
using UnityEngine;

public class SceneFader : MonoBehaviour {
	
	public Texture2D fadeOutTexture;
	public float fadeSpeed;

	private int drawdepth = -1000;
	private float alpha = 1.0f;
	private int fadeDir = -1;

	void OnGUI(){
		alpha += fadeDir * fadeSpeed * Time.deltaTime;
		alpha = Mathf.Clamp01 (alpha);
		GUI.color = new Color (1, 1, 1, alpha);
		GUI.depth = drawdepth;
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), fadeOutTexture);
	}

	public float BeginFade(int direction){
		fadeDir = direction;
		return (fadeSpeed);
	}

	void OnLevelWasLoaded(){
		BeginFade (-1);
	}
}

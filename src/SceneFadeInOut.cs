/*
 * Fades the screen with a full-screen GUITexture kept in static fields, so the static FadeIn and
 * FadeOut work from anywhere once an instance has run Awake. FadeIn starts from black, eases to
 * clear and then disables the texture; FadeOut starts from clear, eases to black and leaves the
 * texture shown.
 */
using UnityEngine;

public class SceneFadeInOut : MonoBehaviour {
	
	public float fadeSpeed = 1.5f;          
	private static bool fadeIn = false;          
	private static bool fadeOut;   
	private static GUITexture fadeTexture;          


	void Awake( )
	{
		fadeTexture = GetComponent<GUITexture>();	
		fadeTexture.pixelInset = new  Rect(0f, 0f, Screen.width, Screen.height);

	}
	
	void Update()
	{
		if(fadeIn) FadingIn();
		if(fadeOut) FadingOut();
	}
	
	
	public static void FadeIn() {
		fadeIn = true;
		fadeTexture.enabled=true;
		fadeTexture.color = Color.black;

	}

	public static void FadeOut() {
		fadeOut = true;
		fadeTexture.enabled=true;
		fadeTexture.color = Color.clear;	
	}

	private void FadeToClear(){
		// Each frame this closes a fixed fraction of the remaining gap (at 1.5 and 60 fps, about
		// 2.5%), so the alpha only nears its target; the 0.05 and 0.95 cut-offs end the fade.
		fadeTexture.color = Color.Lerp(fadeTexture.color, Color.clear, fadeSpeed * Time.deltaTime);
	}

	private  void FadeToBlack() {
		fadeTexture.color = Color.Lerp(fadeTexture.color,Color.black, fadeSpeed * Time.deltaTime);
	}

	private void FadingIn()
	{
		FadeToClear();
		if(fadeTexture.color.a <= 0.05f) {
			
			fadeTexture.color=Color.clear;
			fadeTexture.enabled=false;
			fadeIn = false;
		}
	}

	public void FadingOut()
	{
		FadeToBlack();
		if(fadeTexture.color.a >= 0.95f) {
			fadeTexture.color = Color.black;
			fadeTexture.enabled=true;
			fadeOut=false;
		}
	}

	
}

/*
 * Runs the start menu. At Start it sizes the logo and buttons for the screen width, hides the
 * focus images and makes the unfocused buttons transparent. Each frame, a hovered button shows its
 * focused image, and a click loads the Demo scene or opens a web page. The unfocused buttons fade
 * in until their alpha is 0.5.
 */
using UnityEngine;

public class MenuGui : MonoBehaviour {
	public GUITexture ProWeapons;
	public GUITexture demoUnfocus;
	public GUITexture demoFocus;
	public GUITexture downloadUnfocus;
	public GUITexture downloadFocus;
	
	/// <summary>
	/// Fade colour shared by both unfocused buttons, taken from demoUnfocus at Start.
	/// </summary>
	private Color initialColor;
	private float sWidth;
	
	public float fadeSpeed = 1.5f;
	private bool fadeStarting = true;
	
	// Use this for initialization
	void Start () {
		// The layout is built for 1280 pixels wide, so a 640 wide screen gives 0.5 and 83 pixel
		// half-sizes become 41.5.
		sWidth = Screen.width / 1280.0f;
		ResizingTextures();
		demoFocus.enabled = false;
		downloadFocus.enabled = false;
		
		initialColor = demoUnfocus.color;
		initialColor.a = 0;
		demoUnfocus.color = initialColor;
		downloadUnfocus.color = initialColor;
	}
	
	// Update is called once per frame
	void Update () {
		DemoClick();
		DownloadClick();
		if (fadeStarting) {
			StartFade();
		}
	}
	void FadeIn() {
        // Lerp only approaches 0.5 and never reaches it, so StartFade sets it to 0.5 once it
        // passes 0.49.
        initialColor.a = Mathf.Lerp(initialColor.a, 0.5f, fadeSpeed * Time.deltaTime);
        demoUnfocus.color = initialColor;
        downloadUnfocus.color = initialColor; 
    }
	
	void StartFade() {
		FadeIn();
        // With fadeSpeed 1.5 at 60 frames a second, each frame covers 2.5% of the remaining gap.
        if(initialColor.a >= 0.49f) {
			initialColor.a = 0.5f;
			demoUnfocus.color = initialColor;
			downloadUnfocus.color = initialColor;
			fadeStarting = false;
		}          
    }
	
	void ResizingTextures() {
		// Each inset starts at minus half its width and height, so every texture is centred on its
		// position.
		this.ProWeapons.pixelInset = new Rect(-sWidth * 262.5f,-sWidth * 43f, sWidth * 525f, sWidth * 86f);
		demoUnfocus.pixelInset = new Rect(-sWidth * 83f,-sWidth * 83f, sWidth * 166f, sWidth * 166f);
		demoFocus.pixelInset = new Rect(-sWidth * 83f,-sWidth * 83f, sWidth * 166f, sWidth * 166f);
		downloadUnfocus.pixelInset = new Rect(-sWidth * 83f,-sWidth * 83f, sWidth * 166f, sWidth * 166f);
		downloadFocus.pixelInset = new Rect(-sWidth * 83f,-sWidth * 83f, sWidth * 166f, sWidth * 166f);
	}
	
	void DemoClick(){
		// Hover is tested against the unfocused texture, whose rect is the same as the focused
		// one.
		if(demoUnfocus.HitTest(Input.mousePosition)) {
			demoFocus.enabled = true;
			demoUnfocus.enabled = false;
			if(Input.GetMouseButtonDown(0)) {
				Application.LoadLevel("Demo");
			}
		} else {
			demoUnfocus.enabled = true;
			demoFocus.enabled = false;
		}
	}
	
	void DownloadClick(){
		if(downloadUnfocus.HitTest(Input.mousePosition)) {
			downloadFocus.enabled = true;
			downloadUnfocus.enabled = false;
			if(Input.GetMouseButtonDown(0)) {
				Application.OpenURL("https://www.assetstore.unity3d.com/en/#!/content/21871");
			}
		} else {
			downloadUnfocus.enabled = true;
			downloadFocus.enabled = false;
		}
	}
}

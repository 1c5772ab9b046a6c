/*
 * Builds a detail screen for one promoted app, picked by GameManager.currentGameID from
 * GameManager's per-app arrays. Start fills the title, moves the screenshot pair for the unused
 * orientation out of view, hands store data to the DownloadButton, records a PlayerPrefs flag and
 * starts LoadImage. LoadImage downloads one screenshot into all four screenshot materials and
 * hides the spinner whether or not the download succeeds. ShowScreenshot, reached through
 * OpenScreenshot's SendMessage, toggles the enlarged view; CloseScreen reports back to GameManager
 * and destroys the screen.
 */
using UnityEngine;
using System.Collections;

public class AppScreen : MonoBehaviour {

	private int gameID;
	public int stars;
	
	public TextMesh text;
	public GameObject spinner;
	public GameObject screenshotLandscape;
	public GameObject screenshotPortrait;
	public GameObject screenshotLandscapeBig;
	public GameObject screenshotPortraitBig;
	public GameObject screenshotBG;
	public GameObject closeBTN;
	public GameObject downloadButton;
	
	private bool bigScreen;
	private GameManager GM;
	// Use this for initialization
	void Start () {
		audio.Play();
		GM = GameObject.Find("MAIN_GROUP").GetComponent<GameManager>();
		gameID = GM.currentGameID;
		
		text.text = GM.app_name[gameID].ToUpper();
		// Orientation "L" keeps the landscape pair and any other value keeps the portrait pair;
		// the unused pair stays enabled at y 9999, so later texture assignments and toggles still
		// act on it out of sight.
		if(GM.screenshot_orientation[gameID] == "L"){
			screenshotPortrait.transform.position = new Vector3(0f, 9999f, 0f);
			screenshotPortraitBig.transform.position = new Vector3(0f, 9999f, 0f);
		}else{
			screenshotLandscape.transform.position = new Vector3(0f, 9999f, 0f);
			screenshotLandscapeBig.transform.position = new Vector3(0f, 9999f, 0f);
		}
		
		downloadButton.GetComponent<DownloadButton>().url = GM.url_store[gameID];
		downloadButton.GetComponent<DownloadButton>().appName = GM.app_name[gameID];
		
		// GetInt returns 0 for a missing key, so the flag goes from 0 to 1 on first view and stays
		// 1, while a stored 2 is left alone.
		if(PlayerPrefs.GetInt("Check_App_" + gameID) != 2){
			PlayerPrefs.SetInt("Check_App_" + gameID, 1);
		}
		
		if(GoogleAnalytics.instance){
			GoogleAnalytics.instance.LogScreen("Visualizzata l'App " + GM.app_name[gameID]);
		}
		
		StartCoroutine("LoadImage");
	}
	
	void CloseScreen(){
		if(GM.currentGameID == 1){
			if(stars > 0){
				GM.ShowMedalTutorial(true);
			}else{
				GM.ShowMedalTutorial(false);
			}
		}
		GM.CheckPins();
		Destroy(gameObject);
	}
	
	IEnumerator LoadImage()
	{
	   WWW request = new WWW(GM.url_screenshot[gameID]);
	
	   yield return request;
	
	   if(request.error != null){
	       Debug.Log(request.error);
	       
	       spinner.renderer.enabled = false;
	   }else{
	       
	        Material mat_Portrait = screenshotPortrait.renderer.material;
	        Material mat_Landscape = screenshotLandscape.renderer.material;
	        Material mat_PortraitBig = screenshotPortraitBig.renderer.material;
	        Material mat_LandscapeBig = screenshotLandscapeBig.renderer.material;
	        
	        mat_Portrait.mainTexture = request.texture;
	        mat_PortraitBig.mainTexture = request.texture;
	        mat_Landscape.mainTexture = request.texture;
	        mat_LandscapeBig.mainTexture = request.texture;
	        
	       	spinner.renderer.enabled = false;
	   }
	   
	}
	
	void ShowScreenshot(){
		bigScreen = !bigScreen;
		if(bigScreen){
			if(GoogleAnalytics.instance){
				GoogleAnalytics.instance.LogScreen("Visualizzo screenshot grande di " + GM.app_name[gameID]);
			}
		}
		// Each element is flipped rather than set, so all must start hidden together for the big
		// view to open and close in step.
		screenshotLandscapeBig.renderer.enabled = !screenshotLandscapeBig.renderer.enabled;
		screenshotPortraitBig.renderer.enabled = !screenshotPortraitBig.renderer.enabled;
		screenshotBG.renderer.enabled = !screenshotBG.renderer.enabled;
		screenshotBG.collider.enabled = !screenshotBG.collider.enabled;
		closeBTN.renderer.enabled = !closeBTN.renderer.enabled;
	}
}

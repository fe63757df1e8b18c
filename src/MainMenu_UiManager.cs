/*
 * Handles the main menu: Start seeds first-run defaults in PlayerPrefs, and each button plays the
 * button sound before loading the level selection scene or passing the request to the ads or
 * purchase manager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu_UiManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		AdsManager.instance.ShowThisSceneAds (1);
		// PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install starts with 2500
		// coins and level 1 unlocked.
		if (PlayerPrefs.GetInt ("CoinsEarned") == 0) 
		{
			PlayerPrefs.SetInt ("CoinsEarned", 2500);
		}
		if (PlayerPrefs.GetInt ("LevelInfo") == 0) {
			PlayerPrefs.SetInt ("LevelInfo",1);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
	public void PlayPressed()
	{
		
		SoundManager.instance.OnButtonPressedSound ();

		SceneManager.LoadScene ("LevelSelection");
	}
	public void RateUs()
	{
		SoundManager.instance.OnButtonPressedSound ();
		AdsManager.instance.RateUs ();

	}
	public void MoreGames()
	{
		SoundManager.instance.OnButtonPressedSound ();
		AdsManager.instance.MoreGames ();

	}
	public void RestorePurchase()
	{
		SoundManager.instance.OnButtonPressedSound ();
		IAPManager.instance.RestorePurchases ();

	}
	public void No_Ads()
	{
		SoundManager.instance.OnButtonPressedSound ();
		IAPManager.instance.BuyThisProduct(IAPManager.instance.nonConsumableProduct[0]);
	}
}

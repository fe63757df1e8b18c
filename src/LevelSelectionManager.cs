/*
 * Runs the level selection screen: Start unlocks the level buttons up to the stored "LevelInfo"
 * count, the arrow buttons slide "LevelPanel" sideways in steps of 1550, and LevelSelect saves the
 * choice under "LevelSelected" before loading "CarSelection".
 */
using UnityEngine;
using UnityEngine.UI; 
using UnityEngine.SceneManagement;

public class LevelSelectionManager : MonoBehaviour
{
	/// <summary>
	/// Panel's local x target, starting at 0. RightPressed lowers it and LeftPressed raises it,
	/// keeping it between 0 and -15500, which is ten steps.
	/// </summary>
	int pos;
	public Image LoadingImage;
	// Use this for initialization
	void Start () {
		AdsManager.instance.ShowThisSceneAds (4);
		Time.timeScale = 1;
		// The loop is inclusive, so a stored value of 3 enables Level_1 through Level_3.
		for (int i = 1; i <= PlayerPrefs.GetInt ("LevelInfo"); i++) {
			GameObject.Find ("Level_" + i).GetComponent<UnityEngine.UI.Button> ().interactable = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void LevelSelect(int level)
	{
		SoundManager.instance.OnButtonPressedSound ();
		LoadingImage.gameObject.SetActive (true);
		PlayerPrefs.SetInt ("LevelSelected", level);
		SceneManager.LoadScene ("CarSelection");
	}
	public void RightPressed()
	{
		SoundManager.instance.OnButtonPressedSound ();

		if (pos > -15500) {
			pos -= 1550;
			iTween.MoveTo (GameObject.Find ("LevelPanel"), iTween.Hash ("x", pos, "easetype", iTween.EaseType.linear, "time", .5f, "islocal", true));
		}
	}
	public void LeftPressed()
	{
		SoundManager.instance.OnButtonPressedSound ();

		if (pos < 0) {
			pos += 1550;
			iTween.MoveTo (GameObject.Find ("LevelPanel"), iTween.Hash ("x", pos, "easetype", iTween.EaseType.linear, "time", .5f, "islocal", true));
		}
	}
	public void GoTOHome()
	{
		SoundManager.instance.OnButtonPressedSound ();
		SceneManager.LoadScene ("MainMenu");
	}
}

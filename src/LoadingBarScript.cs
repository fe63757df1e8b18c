using UnityEngine;
using System.Collections;
using UnityEngine.UI; 
using UnityEngine.SceneManagement;
public class LoadingBarScript : MonoBehaviour
{
	public string LoadingSceneName;
	public Text loadingText;
	public Image InnerBar;
	bool loadScene = false;
	// Use this for initialization
	void Start () {
		StartCoroutine(LoadNewScene(LoadingSceneName));
	}
	
	// Update is called once per frame
	void Update () {

	}


	IEnumerator LoadNewScene(string sceneName)
	{
		AsyncOperation async = SceneManager.LoadSceneAsync(sceneName);

		// Loops once per frame until the load finishes. The bar shows the load's progress, which
		// stops at 0.9 until the scene activates, so 0.9 fills it.
		while (!async.isDone)
		{
			float progress = Mathf.Clamp01(async.progress / 0.9f);
			InnerBar.fillAmount = progress;

			yield return null;
		}

	}
}

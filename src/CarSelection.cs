/*
 * Drives a car-picking screen. An index over five cars moves the main camera between preset
 * viewpoints. Each frame the screen shows the coin balance and decides whether the Select button
 * can be used. Pressing Select stores the chosen index, charges the car's price once, and loads
 * the GamePlay scene. State lives in the field i and in the PlayerPrefs keys CoinsEarned,
 * CarSelected and Car1Unloacked to Car5Unloacked, so purchases persist between sessions. Next and
 * previous wrap the index within 0 to 4, so cameraPositions and Price each need at least five
 * elements.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;

public class CarSelection : MonoBehaviour {

    /// <summary>
    /// Index of the car being shown, from 0 to 4, used for both cameraPositions and Price; it
    /// starts at 0, so the first car is shown on entry.
    /// </summary>
    int i; 

   

    /// <summary>
    /// One viewpoint per car; the camera tweens to each one's local position and snaps to its local
    /// rotation.
    /// </summary>
    public GameObject[] cameraPositions;

    /// <summary>
    /// Price sprites, indexed in the same order as the cars.
    /// </summary>
    public Sprite[] Price;

    public Text CoinsText;

    public Image LoadingImage;

    public Image PriceImage;
	/// <summary>
	/// Sets the time scale back to 1 so timed effects run at normal speed on this screen, then
	/// moves the camera to the current car's viewpoint.
	/// </summary>
	void Start ()
    {
        Time.timeScale = 1;
        // Moves the camera in local space over one second with linear easing, while the next line
        // applies the rotation at once instead of tweening it.
        iTween.MoveTo(GameObject.Find("Main Camera"), iTween.Hash("position", cameraPositions[i].transform.localPosition, "easetype", iTween.EaseType.linear, "islocal", true, "time",1));

        GameObject.Find("Main Camera").transform.localEulerAngles = cameraPositions[i].transform.localEulerAngles;
    }
	
	// Update is called once per frame
	void Update () 
    {
        // Rereads the saved balance every frame, so a purchase made through SelectPressed shows up
        // without any extra refresh call.
        CoinsText.text = PlayerPrefs.GetInt("CoinsEarned").ToString("D0");

        // Each car block follows one pattern. It shows the price sprite, then enables Select only
        // if the balance covers the price (2000, 5000, 7000, 10000 and 12000 for cars 0 to 4). For
        // example, with 3000 coins car 0 is enabled because 3000 >= 2000, but car 1 is disabled
        // because 3000 < 5000.
        if (i==0)
        {
            if (PlayerPrefs.GetInt("CoinsEarned")>=2000)
            {
                PriceImage.gameObject.SetActive(true);
                PriceImage.sprite = Price[i];
                
                GameObject.Find("Select").GetComponent<Button>().interactable = true;
            }
            else
            {
                PriceImage.gameObject.SetActive(true);
                PriceImage.sprite = Price[i];
               
                GameObject.Find("Select").GetComponent<Button>().interactable = false;
            }

            // Checked after the coin test so that it overrides it: an owned car stays selectable
            // and hides its price even when the balance is below that price.
            if (PlayerPrefs.GetInt("Car1Unloacked")==1)
            {
                GameObject.Find("Select").GetComponent<Button>().interactable = true;
                PriceImage.gameObject.SetActive(false);
            }
          
        }

        if (i == 1)
        {
            if (PlayerPrefs.GetInt("CoinsEarned") >= 5000)
            {
                PriceImage.gameObject.SetActive(true);
                PriceImage.sprite = Price[i];
               
                GameObject.Find("Select").GetComponent<Button>().interactable = true;
            }
            else
            {
                PriceImage.gameObject.SetActive(true);
                PriceImage.sprite = Price[i];
               
                GameObject.Find("Select").GetComponent<Button>().interactable = false;
            }

            if (PlayerPrefs.GetInt("Car2Unloacked") == 1)
            {
                GameObject.Find("Select").GetComponent<Button>().interactable = true;
                PriceImage.gameObject.SetActive(false);
            }
        }

        if (i == 2)
        {
            if (PlayerPrefs.GetInt("CoinsEarned") >= 7000)
            {
                PriceImage.gameObject.SetActive(true);
                PriceImage.sprite = Price[i];
              
                GameObject.Find("Select").GetComponent<Button>().interactable = true;
            }
            else
            {
                PriceImage.gameObject.SetActive(true);
                PriceImage.sprite = Price[i];
                
                GameObject.Find("Select").GetComponent<Button>().interactable = false;
            }

            if (PlayerPrefs.GetInt("Car3Unloacked") == 1)
            {
                GameObject.Find("Select").GetComponent<Button>().interactable = true;
                PriceImage.gameObject.SetActive(false);
            }
        }

        if (i == 3)
        {
            if (PlayerPrefs.GetInt("CoinsEarned") >= 10000)
            {
                PriceImage.gameObject.SetActive(true);
                PriceImage.sprite = Price[i];
                
                GameObject.Find("Select").GetComponent<Button>().interactable = true;
            }
            else
            {
                PriceImage.gameObject.SetActive(true);
                PriceImage.sprite = Price[i];
               
                GameObject.Find("Select").GetComponent<Button>().interactable = false;
            }

            if (PlayerPrefs.GetInt("Car4Unloacked") == 1)
            {
                GameObject.Find("Select").GetComponent<Button>().interactable = true;
                PriceImage.gameObject.SetActive(false);
            }
        }
        // Last and most expensive car; its index is the one ButtonPressed wraps back to 0 from.
        if (i == 4)
        {
            if (PlayerPrefs.GetInt("CoinsEarned") >= 12000)
            {
                PriceImage.gameObject.SetActive(true);
                PriceImage.sprite = Price[i];
              
                GameObject.Find("Select").GetComponent<Button>().interactable = true;
            }
            else
            {
                PriceImage.gameObject.SetActive(true);
                PriceImage.sprite = Price[i];
              
                
                GameObject.Find("Select").GetComponent<Button>().interactable = false;
            }

            if (PlayerPrefs.GetInt("Car5Unloacked") == 1)
            {
                GameObject.Find("Select").GetComponent<Button>().interactable = true;
                PriceImage.gameObject.SetActive(false);
            }
        }
    }


    /// <summary>
    /// Advances to the next car, wrapping 4 to 0, and moves the camera the same way Start does;
    /// Update reads the new index on the next frame.
    /// </summary>
    public void ButtonPressed()
    {
        SoundManager.instance.OnButtonPressedSound();
        i++;
        if (i ==5)
        {
            i = 0;
        }

        iTween.MoveTo(GameObject.Find("Main Camera"), iTween.Hash("position", cameraPositions[i].transform.localPosition, "easetype", iTween.EaseType.linear, "islocal", true, "time", 1));
    
        GameObject.Find("Main Camera").transform.localEulerAngles = cameraPositions[i].transform.localEulerAngles;

    }

    /// <summary>
    /// Steps back to the previous car, wrapping 0 to 4.
    /// </summary>
    public void prevButtonPressed()
    {
        SoundManager.instance.OnButtonPressedSound();
        i--;
        if (i <0)
        {
            i = 4;
        }

        iTween.MoveTo(GameObject.Find("Main Camera"), iTween.Hash("position", cameraPositions[i].transform.localPosition, "easetype", iTween.EaseType.linear, "islocal", true, "time", 1));
    
        GameObject.Find("Main Camera").transform.localEulerAngles = cameraPositions[i].transform.localEulerAngles;
    }

    /// <summary>
    /// Records the selection and, only when the car is not yet owned, subtracts the same price
    /// Update checks and marks the car as owned.
    /// </summary>
    public void SelectPressed()
    {
        SoundManager.instance.OnButtonPressedSound();
        // LoadScene takes effect after the current frame, so the lines below still run and their
        // PlayerPrefs writes happen before the scene changes.
        SceneManager.LoadScene("GamePlay");
        LoadingImage.gameObject.SetActive(true);
        // Stored whether or not a purchase follows, so choosing an already owned car only records
        // the choice.
        PlayerPrefs.SetInt("CarSelected", i);

        // The ownership test makes each charge happen once, because after the flag is set to 1
        // later selections skip every branch. For example, buying car 1 with 6000 coins leaves
        // 1000 and sets Car2Unloacked to 1.
        if (i==0&&PlayerPrefs.GetInt("Car1Unloacked") == 0)
        {
            PlayerPrefs.SetInt("CoinsEarned", PlayerPrefs.GetInt("CoinsEarned") - 2000);

            PlayerPrefs.SetInt("Car1Unloacked", 1);
            
        }
        else if(i==1 && PlayerPrefs.GetInt("Car2Unloacked") == 0)
        {
            PlayerPrefs.SetInt("CoinsEarned", PlayerPrefs.GetInt("CoinsEarned") - 5000);
            
            PlayerPrefs.SetInt("Car2Unloacked", 1);
        }

        else if (i == 2 && PlayerPrefs.GetInt("Car3Unloacked") == 0)
        {
            PlayerPrefs.SetInt("CoinsEarned", PlayerPrefs.GetInt("CoinsEarned") - 7000);
            
            PlayerPrefs.SetInt("Car3Unloacked", 1);
        }

        else if (i == 3 && PlayerPrefs.GetInt("Car4Unloacked") == 0)
        {
            PlayerPrefs.SetInt("CoinsEarned", PlayerPrefs.GetInt("CoinsEarned") - 10000);
            
            PlayerPrefs.SetInt("Car4Unloacked", 1);
        }

        else if (i == 4 && PlayerPrefs.GetInt("Car5Unloacked") == 0)
        {
            PlayerPrefs.SetInt("CoinsEarned", PlayerPrefs.GetInt("CoinsEarned") - 12000);
            
            PlayerPrefs.SetInt("Car5Unloacked", 1);
        }
      
    }

    /// <summary>
    /// Returns to the menu without storing a selection or charging coins.
    /// </summary>
    public void GoTOHome()
    {
        SoundManager.instance.OnButtonPressedSound();
        SceneManager.LoadScene("MainMenu");
    }
}

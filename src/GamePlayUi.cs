/*
 * Runs the in-level HUD of a driving game. Start reads the car and level indices from PlayerPrefs,
 * turns on the matching car and level, puts the car at its spawn point, hands it to the camera,
 * types out the objective and sets the countdown. Each frame, Update shows the coin balance,
 * mirrors the engine state onto the engine buttons, and takes 100 coins once if the car drives off
 * with the belt unfastened. The button handlers pause, resume, reload or leave the scene, dismiss
 * the objective and forward indicator presses to the car. State is shared through PlayerPrefs and
 * through static fields on RCC_UIDashboardButton and RCC_CarControllerV3, which restart resets
 * because statics outlive a scene load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GamePlayUi : MonoBehaviour
{
    /// <summary>
    /// Doubles as the "penalty already taken" flag: Update only charges while this is false and
    /// then sets it true, and only a second SeatBeltPressed clears it again.
    /// </summary>
    public bool isBeltOn = false;
    public bool isStoped = false;
    public bool isSlowed = false;
    public bool isRightIndicatorOn;
    public bool isSpeedLimited = true;
    public bool UTurnSuccessful;
    public bool isLeftIndicatorOn = false;
    public bool isParkedRight;
    public bool isPaused = true;
    public bool DontEnter;
    public bool GoStraight;
   

    /// <summary>
    /// Alternates between 0 and 1 to track which belt button is showing; each SeatBeltPressed call
    /// flips it.
    /// </summary>
    public int beltnumber = 0;
    public float FirstSpeed;
    public float SecondSpeed;

    public GameObject[] PlayerSpawnPoint;
    public GameObject[] Players;
    public GameObject[] Levels;
    [Space]
    public Button BeltnOn;
    public Button BeltOff;
    [Space]
    public Button EngineOn;
    public Button EngineOff;
    [Space]
    public Button LeftIndOn;
    public Button LeftIndOff;
    [Space]
    public Button RightIndOn;
    public Button RightIndOff;
    public string[] ObjectiveString;
    public Text ObjectiveText;
    [Space]
    public Text CoinsText;
    public Text LevelFailText;
    public Text TImerText;
    [Space]
    public Image PausePanel;
    public Image LevelCompletePanel;
    public Image LevelFailedPanel;
    public Image LoadingImage;
    public Image ObjectiveImage;
    [Space]
    public Image SeatBeltMinus;
    public Image indicatorMinus;
    public Image StopMinus;
    public Image SlowMinus;
    public Image LaneSwitchMinus;
    public Image NoUturnMinus;
    public Image SpeedLimitMinus;
    public Image DonotEnterMinus;
    public Image GoStraightMinus;
   

    private void Start()
    {
        // Time.timeScale is global and is not reset by a scene load, so it is restored here in
        // case the scene was entered from the near-zero pause value.
        Time.timeScale = 1;
        ObjectiveImage.gameObject.SetActive(true);
        isRightIndicatorOn = false;
        isLeftIndicatorOn = false;
        RCC_UIDashboardButton.EngineisStartted = false;
        // "CarSelected" indexes Players directly, while "LevelSelected" is 1-based and so is
        // reduced by one for PlayerSpawnPoint, Levels and ObjectiveString; level 3 uses spawn
        // point 2 and Levels[2].
        Players[PlayerPrefs.GetInt("CarSelected")].SetActive(true);
        Players[PlayerPrefs.GetInt("CarSelected")].transform.position = PlayerSpawnPoint[PlayerPrefs.GetInt("LevelSelected") - 1].transform.position;
        Players[PlayerPrefs.GetInt("CarSelected")].transform.localEulerAngles = PlayerSpawnPoint[PlayerPrefs.GetInt("LevelSelected") - 1].transform.localEulerAngles;
        Levels[PlayerPrefs.GetInt("LevelSelected") - 1].SetActive(true);
        // The camera is looked up by object name, so a "RCCCamera" object with an RCC_Camera must
        // exist in the scene.
        GameObject.Find("RCCCamera").GetComponent<RCC_Camera>().playerCar = Players[PlayerPrefs.GetInt("CarSelected")].transform;
        StartCoroutine("ObjectiveTextShow");
        SetLevelTimer();
    }

    /// <summary>
    /// Appends one character every 0.05 s of scaled time, so a 40-character objective takes about 2
    /// s; any text already in ObjectiveText stays in front of it.
    /// </summary>
    IEnumerator ObjectiveTextShow()
    {
        for(int i = 0; i < ObjectiveString[PlayerPrefs.GetInt("LevelSelected") - 1].ToCharArray().Length; i++)
        {
            ObjectiveText.text += ObjectiveString[PlayerPrefs.GetInt("LevelSelected") - 1].ToCharArray()[i];
            yield return new WaitForSeconds(0.05f);
        }
    }

    private void Update()
    {
        CoinsText.text = PlayerPrefs.GetInt("CoinsEarned").ToString();

        ////Seat Belt Marking
         if (RCC_UIDashboardButton.EngineisStartted == true && GameObject.FindWithTag("Player").GetComponent<RCC_CarControllerV3>().speed > 0 && isBeltOn == false && GameObject.FindWithTag("Player").GetComponent<RCC_CarControllerV3>().gasInput > 0)
        {
            // Reached when the engine is on, the car has speed and gas input is above zero;
            // setting the flag here stops the charge from repeating on the next frames.
            isBeltOn = true;
            SeatBeltMinus.gameObject.SetActive(true);
            PlayerPrefs.SetInt("CoinsEarned", PlayerPrefs.GetInt("CoinsEarned") - 100);

            // Any balance at or below zero is set to 1; for example, 60 coins drops to -40 and is
            // then stored as 1.
            if(PlayerPrefs.GetInt("CoinsEarned") <= 0)
            {
                PlayerPrefs.SetInt("CoinsEarned", 1);
            }
        }

        // The two engine buttons are swapped every frame so they always match the static engine
        // flag.
        if (RCC_UIDashboardButton.EngineisStartted == true)
        {
            EngineOn.gameObject.SetActive(true);
            EngineOff.gameObject.SetActive(false);
        }

        if(RCC_UIDashboardButton.EngineisStartted == false)
        {
            EngineOn.gameObject.SetActive(false);
            EngineOff.gameObject.SetActive(true);
        }
    }

    public void SeatBeltPressed()
    {
        SoundManager.instance.OnButtonPressedSound();
        // Set before the branch; on the second press the else branch turns it back off.
        isBeltOn = true;

        if (beltnumber == 0)
        {
            BeltnOn.gameObject.SetActive(true);
            BeltOff.gameObject.SetActive(false);
            beltnumber++;
        }

        else if(beltnumber == 1)
        {
            BeltOff.gameObject.SetActive(true);
            BeltnOn.gameObject.SetActive(false);
            isBeltOn = false;
            beltnumber = 0;
        }
    }

    public void PausePressed()
    {
        SoundManager.instance.OnButtonPressedSound();
        AdsManager.instance.ShowThisSceneAds(3);
        PausePanel.gameObject.SetActive(true);
        // Scaled time is slowed to a near standstill, which also stalls WaitForSeconds in the
        // objective coroutine; ResumePressed puts it back to 1.
        Time.timeScale = 0.00001f;
        isPaused = true;
    }

    public void ResumePressed()
    {
        SoundManager.instance.OnButtonPressedSound();
        Time.timeScale = 1;
        PausePanel.gameObject.SetActive(false);
        isPaused = false;
    }

    public void RestartPressed()
    {
        SoundManager.instance.OnButtonPressedSound();
        Time.timeScale = 1;
        // LoadScene takes effect on the next frame, so the resets below still run first and leave
        // the static car and dashboard counters at zero for the reloaded scene.
        SceneManager.LoadScene("GamePlay");
        RCC_CarControllerV3.rightNumber = 0;
        RCC_CarControllerV3.leftNumber = 0;
        RCC_UIDashboardButton.EngineisStartted = false;
        RCC_UIDashboardButton.num = 0;
        AdsManager.instance.ShowThisSceneAds(4);
    }

    public void HomePressed()
    {
        SoundManager.instance.OnButtonPressedSound();
        Time.timeScale = 1;
        SceneManager.LoadScene("MainMenu");
    }

    public void NextPressed()
    {
        SoundManager.instance.OnButtonPressedSound();
        // Level 8 returns to the menu; otherwise the level number is raised before the reload
        // takes effect, so the new scene's Start reads the next level.
        if(PlayerPrefs.GetInt("LevelSelected") == 8)
        {
            SceneManager.LoadScene("MainMenu");
        }
        else
        {
            SceneManager.LoadScene("GamePlay");
            PlayerPrefs.SetInt("LevelSelected", PlayerPrefs.GetInt("LevelSelected") + 1);

        }
    }

    public void OkPressed()
    {
        SoundManager.instance.OnButtonPressedSound();
        ObjectiveImage.gameObject.SetActive(false);
        // isPaused starts true and is only cleared once the objective panel is dismissed or play
        // is resumed.
        isPaused = false;
    }
    
    public void LeftIndicatorsPressed()
    {
        SoundManager.instance.OnButtonPressedSound();
        // The car is found by tag on every press, so the active car must carry the "Player" tag.
        GameObject.FindWithTag("Player").GetComponent<RCC_CarControllerV3>().LeftIndicators();
    }

    public void RightIndicatorsPressed()
    {
        SoundManager.instance.OnButtonPressedSound();
        GameObject.FindWithTag("Player").GetComponent<RCC_CarControllerV3>().RightIndicators();
    }

    /// <summary>
    /// Sets the TimerManager start time for the selected level; level 2, for example, starts at
    /// 1:59. Level numbers with no case here, such as 10, leave the TimerManager's own values
    /// untouched.
    /// </summary>
    public void SetLevelTimer()
    {
        if(PlayerPrefs.GetInt("LevelSelected") == 1)
        {
            TImerText.GetComponent<TimerManager>().minute = 1;
            TImerText.GetComponent<TimerManager>().seconds = 30;
        }

        if (PlayerPrefs.GetInt("LevelSelected") == 2)
        {
            TImerText.GetComponent<TimerManager>().minute = 1;
            TImerText.GetComponent<TimerManager>().seconds = 59;
        }

        if (PlayerPrefs.GetInt("LevelSelected") == 3)
        {
            TImerText.GetComponent<TimerManager>().minute = 2;
            TImerText.GetComponent<TimerManager>().seconds = 15;
        }

        if (PlayerPrefs.GetInt("LevelSelected") == 4)
        {
            TImerText.GetComponent<TimerManager>().minute = 2;
            TImerText.GetComponent<TimerManager>().seconds = 30;
        }

        if (PlayerPrefs.GetInt("LevelSelected") == 5)
        {
            TImerText.GetComponent<TimerManager>().minute = 2;
            TImerText.GetComponent<TimerManager>().seconds = 30;
        }

        if (PlayerPrefs.GetInt("LevelSelected") == 6)
        {
            TImerText.GetComponent<TimerManager>().minute = 2;
            TImerText.GetComponent<TimerManager>().seconds = 59;
        }

        if (PlayerPrefs.GetInt("LevelSelected") == 7)
        {
            TImerText.GetComponent<TimerManager>().minute = 2;
            TImerText.GetComponent<TimerManager>().seconds = 15;
        }

        if (PlayerPrefs.GetInt("LevelSelected") == 8)
        {
            TImerText.GetComponent<TimerManager>().minute = 2;
            TImerText.GetComponent<TimerManager>().seconds = 30;
        }

        if (PlayerPrefs.GetInt("LevelSelected") == 9)
        {
            TImerText.GetComponent<TimerManager>().minute = 2;
            TImerText.GetComponent<TimerManager>().seconds = 30;
        }

        if (PlayerPrefs.GetInt("LevelSelected") == 11)
        {
            TImerText.GetComponent<TimerManager>().minute = 1;
            TImerText.GetComponent<TimerManager>().seconds = 30;
        }
    }
}

using UnityEngine;
using UnityEngine.UI;

public class TimerManager : MonoBehaviour
{
    // Set by GamePlayUi.SetLevelTimer for the selected level.
    public int minute;
    public int seconds;
    float elapsed;
    GamePlayUi gamePlay;
    Text timerText;

    void Start()
    {
        gamePlay = FindObjectOfType<GamePlayUi>();
        timerText = GetComponent<Text>();
    }

    // Counts down one second per second of game time while the level is not paused. Reaching 0:00
    // fails the level and stops the timer.
    void Update()
    {
        if (!gamePlay.isPaused)
        {
            elapsed += Time.deltaTime;
        }
        while (elapsed >= 1 && (minute > 0 || seconds > 0))
        {
            elapsed -= 1;
            if (seconds == 0)
            {
                minute--;
                seconds = 59;
            }
            else
            {
                seconds--;
            }
            if (minute == 0 && seconds == 0)
            {
                enabled = false;
                gamePlay.LevelFailedPanel.gameObject.SetActive(true);
                gamePlay.LevelFailText.text = "Time is up!";
            }
        }
        timerText.text = minute.ToString("00") + ":" + seconds.ToString("00");
    }
}

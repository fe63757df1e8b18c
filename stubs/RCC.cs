// Stand-in for the car asset (RCC): not the asset. There is no vehicle physics: the host sets speed
// (km/h) and gasInput in place of the asset's physics and the player's pedal.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public float speed;
    public float gasInput;
    // 1 while that indicator is on, 0 while it is off.
    public static int leftNumber, rightNumber;

    public void LeftIndicators()
    {
        leftNumber = 1 - leftNumber;
        GamePlayUi ui = FindObjectOfType<GamePlayUi>();
        ui.LeftIndOn.gameObject.SetActive(leftNumber == 1);
        ui.LeftIndOff.gameObject.SetActive(leftNumber == 0);
    }

    public void RightIndicators()
    {
        rightNumber = 1 - rightNumber;
        GamePlayUi ui = FindObjectOfType<GamePlayUi>();
        ui.RightIndOn.gameObject.SetActive(rightNumber == 1);
        ui.RightIndOff.gameObject.SetActive(rightNumber == 0);
    }
}

// The dashboard's engine button: a press starts the engine when num is 0 and stops it when num is 1.
public class RCC_UIDashboardButton : MonoBehaviour
{
    public static bool EngineisStartted;
    public static int num;

    public void OnClicked()
    {
        EngineisStartted = num == 0;
        num = 1 - num;
    }
}

public class RCC_Camera : MonoBehaviour
{
    public Transform playerCar;
}

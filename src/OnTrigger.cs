using UnityEngine;
using UnityEngine.UI;

public class OnTrigger : MonoBehaviour 
{
	
	void Start () {
	
	}
	

	void Update () {
	
	}

	/// <summary>
	/// Runs every physics step while the car stays inside the zone.
	/// </summary>
	void OnTriggerStay(Collider col)
	{
		GamePlayUi stop = FindObjectOfType<GamePlayUi> ();


		// A speed of 1 or less anywhere in a StopPole zone counts as stopped. This only ever sets
		// the flag.
		if (col.gameObject.tag == "Player" && this.gameObject.transform.tag == "StopPole" && col.gameObject.GetComponent<RCC_CarControllerV3>().speed <= 1.0) {

					if (!stop.isStoped)
					{
						stop.isStoped = true;
					}
		
		}


		if (col.gameObject.tag == "Player" && this.gameObject.transform.tag == "RightTurn") {

			if (RCC_CarControllerV3.rightNumber == 1)
			{	
				stop.isRightIndicatorOn = true;

			}

		}


		// Over-limit only shows the sign and clears isSpeedLimited. No coins are taken here.
		if (col.gameObject.tag == "Player" && this.gameObject.transform.tag == "SixtyLimit" && col.gameObject.GetComponent<RCC_CarControllerV3>().speed > 60) {

				stop.SpeedLimitMinus.gameObject.SetActive (true);
				stop.isSpeedLimited = false;
		}
		if (col.gameObject.tag == "Player" && this.gameObject.transform.tag == "EightyLimit" && col.gameObject.GetComponent<RCC_CarControllerV3>().speed > 80) {
				
				stop.SpeedLimitMinus.gameObject.SetActive (true);
				stop.isSpeedLimited = false;
		}
	}


	void OnTriggerEnter(Collider col)
	{
		GamePlayUi ble = FindObjectOfType<GamePlayUi> ();

		// Entering a lane with that side's indicator off (0) costs 100 coins. With it on (1), the
		// indicator is recorded.
		if (col.gameObject.tag == "Player" && this.gameObject.transform.tag =="LeftLane") {

			if (RCC_CarControllerV3.leftNumber == 0) {
				
				ble.LaneSwitchMinus.gameObject.SetActive (true);
				PlayerPrefs.SetInt ("CoinsEarned", PlayerPrefs.GetInt ("CoinsEarned") - 100);
			
			} 
			else if (RCC_CarControllerV3.leftNumber == 1) {
			
				ble.isLeftIndicatorOn = true;
			
			}


		}

		if (col.gameObject.tag == "Player" && this.gameObject.transform.tag =="RightLane") {

			if (RCC_CarControllerV3.rightNumber == 0) {

				ble.LaneSwitchMinus.gameObject.SetActive (true);
				PlayerPrefs.SetInt ("CoinsEarned", PlayerPrefs.GetInt ("CoinsEarned") - 100);
			} 
			else if (RCC_CarControllerV3.rightNumber == 1) {
				ble.isRightIndicatorOn = true;
				
			}
		}
		if (col.gameObject.tag == "Player" && this.gameObject.transform.tag == "NoParking") {

				ble.isParkedRight = false;
		
		}

		if (col.gameObject.tag == "Player" && this.gameObject.transform.tag == "Parking") {

			ble.isParkedRight = true;
		
		}
		if (col.gameObject.tag == "Player" && this.gameObject.transform.tag == "DoNotEnter") {
			
			ble.DontEnter = true;
			ble.DonotEnterMinus.gameObject.SetActive (true);
			PlayerPrefs.SetInt ("CoinsEarned", PlayerPrefs.GetInt ("CoinsEarned") - 100);
		}

	}


	void OnTriggerExit(Collider col)
	{
		GamePlayUi gsp = FindObjectOfType<GamePlayUi> ();

		if (col.gameObject.tag == "Player" && this.gameObject.transform.tag =="StraightOnly") {
			gsp.GoStraight = true;
			gsp.GoStraightMinus.gameObject.SetActive(true);
			PlayerPrefs.SetInt ("CoinsEarned", PlayerPrefs.GetInt ("CoinsEarned") - 100);
		}

		if (col.gameObject.tag == "Player" && this.gameObject.transform.tag =="LeftLane") {
			// Re-enables the first RightLane-tagged collider found.
			GameObject.FindWithTag ("RightLane").GetComponent<BoxCollider> ().enabled = true;
		}

		// Leaving a StopPole zone without having stopped costs 100 coins.
		if (col.gameObject.tag == "Player" && this.gameObject.transform.tag == "StopPole" && !gsp.isStoped)  {
			gsp.StopMinus.gameObject.SetActive (true);
			PlayerPrefs.SetInt ("CoinsEarned", PlayerPrefs.GetInt ("CoinsEarned") - 100);
		}

		if (col.gameObject.tag == "Player" && this.gameObject.transform.tag == "SpeedChecker" ) {

			gsp.FirstSpeed = col.gameObject.GetComponent<RCC_CarControllerV3> ().speed;

		}

		// Compares against the SpeedChecker exit speed. Slowing marks isSlowed. Speeding up after
		// slowing costs 100. Exiting without ever slowing also costs 100, even at equal speed.
		if (col.gameObject.tag == "Player" && this.gameObject.transform.tag == "SlowPole") {
			gsp.SecondSpeed = col.gameObject.GetComponent<RCC_CarControllerV3> ().speed;

			if (gsp.SecondSpeed < gsp.FirstSpeed && !gsp.isSlowed) {
				
				gsp.isSlowed = true;
			
			} else if (gsp.SecondSpeed > gsp.FirstSpeed && gsp.isSlowed) {
				
				gsp.SlowMinus.gameObject.SetActive (true);
				PlayerPrefs.SetInt ("CoinsEarned", PlayerPrefs.GetInt ("CoinsEarned") - 100);
			
			}
			else if (!gsp.isSlowed)
			{
				gsp.SlowMinus.gameObject.SetActive (true);
				PlayerPrefs.SetInt ("CoinsEarned", PlayerPrefs.GetInt ("CoinsEarned") - 100);
			
			}

		}
		if (col.gameObject.tag == "Player" && this.gameObject.transform.tag == "RightTurn" ) {
		
			// An indicator switched off before exit cancels the earlier flag, so the penalty below
			// applies.
			if (gsp.isRightIndicatorOn == true && RCC_CarControllerV3.rightNumber == 0)
			{	
				gsp.isRightIndicatorOn = false;
			
			}

			if (gsp.isRightIndicatorOn == false) {
			
				gsp.indicatorMinus.gameObject.SetActive (true);
				PlayerPrefs.SetInt ("CoinsEarned", PlayerPrefs.GetInt ("CoinsEarned") - 100);
			}
			
		}
		if (col.gameObject.tag == "Player" && this.gameObject.transform.tag == "DestroyNoUturn") {
			// Disables the first NoUturn-tagged collider found.
			GameObject.FindWithTag ("NoUturn").GetComponent<BoxCollider> ().enabled = false;
		}
		if (col.gameObject.tag == "Player" && this.gameObject.transform.tag == "NoUturn") {
			gsp.NoUturnMinus.gameObject.SetActive (true);
			PlayerPrefs.SetInt ("CoinsEarned", PlayerPrefs.GetInt ("CoinsEarned") - 100);
		}

		// A U-turn needs the left indicator. Without it, 100 coins are taken.
		if (col.gameObject.tag == "Player" && this.gameObject.transform.tag == "Uturn" ) {
			if (RCC_CarControllerV3.leftNumber == 0) {
				gsp.indicatorMinus.gameObject.SetActive(true);
				PlayerPrefs.SetInt ("CoinsEarned", PlayerPrefs.GetInt ("CoinsEarned") - 100);
			} 
			else if (RCC_CarControllerV3.leftNumber == 1) {

				gsp.UTurnSuccessful = true;
				gsp.isLeftIndicatorOn = true;
			}

		}

	}


}

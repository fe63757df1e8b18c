/*
 * Scores driving at tagged trigger zones. Each handler first checks that the other collider is
 * tagged "Player", then branches on this object's own tag. It sets flags on the scene's
 * GamePlayUi, shows a penalty image, and takes 100 from "CoinsEarned". Stay watches speed and
 * indicators while the car is inside a zone, Enter judges lanes, parking and no-entry zones, and
 * Exit settles the stop, slow, turn and U-turn rules. SpeedChecker records the speed that SlowPole
 * later compares against.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnTrigger : MonoBehaviour 
{
	
	void Start () {
	
	}
	

	void Update () {
	
	}

	/// <summary>
	/// Runs every physics step while the car is inside. Speed at or below 1 in a StopPole zone
	/// marks the stop as made, and the exit check reads that flag.
	/// </summary>
	void OnTriggerStay(Collider col)
	{
		GamePlayUi gamePlay = FindObjectOfType<GamePlayUi> ();


		if (col.gameObject.tag == "Player" && this.gameObject.transform.tag == "StopPole" && col.gameObject.GetComponent<RCC_CarControllerV3>().speed <= 1.0) {

					if (!gamePlay.isStoped)
					{
						gamePlay.isStoped = true;
					}
		
		}


		if (col.gameObject.tag == "Player" && this.gameObject.transform.tag == "RightTurn") {

			// Having rightNumber at 1 at any moment inside the zone sets the flag that the
			// RightTurn exit check reads.
			if (RCC_CarControllerV3.rightNumber == 1)
			{	
				gamePlay.isRightIndicatorOn = true;

			}

		}


		// This check repeats every step inside the zone, so going over 60 even briefly shows the
		// penalty image. No coins are taken here.
		if (col.gameObject.tag == "Player" && this.gameObject.transform.tag == "SixtyLimit" && col.gameObject.GetComponent<RCC_CarControllerV3>().speed > 60) {

				gamePlay.SpeedLimitMinus.gameObject.SetActive (true);
				gamePlay.isSpeedLimited = false;
		}
		if (col.gameObject.tag == "Player" && this.gameObject.transform.tag == "EightyLimit" && col.gameObject.GetComponent<RCC_CarControllerV3>().speed > 80) {
				
				gamePlay.SpeedLimitMinus.gameObject.SetActive (true);
				gamePlay.isSpeedLimited = false;
		}
	}


	void OnTriggerEnter(Collider col)
	{
		GamePlayUi gamePlay = FindObjectOfType<GamePlayUi> ();

		if (col.gameObject.tag == "Player" && this.gameObject.transform.tag =="LeftLane") {

			// Entering a lane with leftNumber 0 costs 100 coins, and 1 sets the indicator flag.
			// Any other value does nothing.
			if (RCC_CarControllerV3.leftNumber == 0) {
				
				gamePlay.LaneSwitchMinus.gameObject.SetActive (true);
				PlayerPrefs.SetInt ("CoinsEarned", PlayerPrefs.GetInt ("CoinsEarned") - 100);
			
			} 
			else if (RCC_CarControllerV3.leftNumber == 1) {
			
				gamePlay.isLeftIndicatorOn = true;
			
			}


		}

		if (col.gameObject.tag == "Player" && this.gameObject.transform.tag =="RightLane") {

			if (RCC_CarControllerV3.rightNumber == 0) {

				gamePlay.LaneSwitchMinus.gameObject.SetActive (true);
				PlayerPrefs.SetInt ("CoinsEarned", PlayerPrefs.GetInt ("CoinsEarned") - 100);
			} 
			else if (RCC_CarControllerV3.rightNumber == 1) {
				gamePlay.isRightIndicatorOn = true;
				
			}
		}
		if (col.gameObject.tag == "Player" && this.gameObject.transform.tag == "NoParking") {

				gamePlay.isParkedRight = false;
		
		}

		if (col.gameObject.tag == "Player" && this.gameObject.transform.tag == "Parking") {

			gamePlay.isParkedRight = true;
		
		}
		if (col.gameObject.tag == "Player" && this.gameObject.transform.tag == "DoNotEnter") {
			
			gamePlay.DontEnter = true;
			gamePlay.DonotEnterMinus.gameObject.SetActive (true);
			PlayerPrefs.SetInt ("CoinsEarned", PlayerPrefs.GetInt ("CoinsEarned") - 100);
		}

	}


	void OnTriggerExit(Collider col)
	{
		GamePlayUi gamePlay = FindObjectOfType<GamePlayUi> ();

		if (col.gameObject.tag == "Player" && this.gameObject.transform.tag =="StraightOnly") {
			gamePlay.GoStraight = true;
			gamePlay.GoStraightMinus.gameObject.SetActive(true);
			PlayerPrefs.SetInt ("CoinsEarned", PlayerPrefs.GetInt ("CoinsEarned") - 100);
		}

		if (col.gameObject.tag == "Player" && this.gameObject.transform.tag =="LeftLane") {
			// Leaving the left lane re-enables the collider of the RightLane-tagged object that
			// FindWithTag returns.
			GameObject.FindWithTag ("RightLane").GetComponent<BoxCollider> ().enabled = true;
		}

		if (col.gameObject.tag == "Player" && this.gameObject.transform.tag == "StopPole" && !gamePlay.isStoped)  {
			gamePlay.StopMinus.gameObject.SetActive (true);
			PlayerPrefs.SetInt ("CoinsEarned", PlayerPrefs.GetInt ("CoinsEarned") - 100);
		}

		if (col.gameObject.tag == "Player" && this.gameObject.transform.tag == "SpeedChecker" ) {

			gamePlay.FirstSpeed = col.gameObject.GetComponent<RCC_CarControllerV3> ().speed;

		}

		if (col.gameObject.tag == "Player" && this.gameObject.transform.tag == "SlowPole") {
			gamePlay.SecondSpeed = col.gameObject.GetComponent<RCC_CarControllerV3> ().speed;

			// With FirstSpeed 40, leaving at 30 sets isSlowed with no penalty. Leaving at 50 costs
			// 100 either way. Leaving at exactly 40 costs 100 only if isSlowed is false.
			if (gamePlay.SecondSpeed < gamePlay.FirstSpeed && !gamePlay.isSlowed) {
				
				gamePlay.isSlowed = true;
			
			} else if (gamePlay.SecondSpeed > gamePlay.FirstSpeed && gamePlay.isSlowed) {
				
				gamePlay.SlowMinus.gameObject.SetActive (true);
				PlayerPrefs.SetInt ("CoinsEarned", PlayerPrefs.GetInt ("CoinsEarned") - 100);
			
			}
			else if (!gamePlay.isSlowed)
			{
				gamePlay.SlowMinus.gameObject.SetActive (true);
				PlayerPrefs.SetInt ("CoinsEarned", PlayerPrefs.GetInt ("CoinsEarned") - 100);
			
			}

		}
		if (col.gameObject.tag == "Player" && this.gameObject.transform.tag == "RightTurn" ) {
		
			// The turn costs 100 unless the flag was set and rightNumber is not 0 at exit.
			if (gamePlay.isRightIndicatorOn == true && RCC_CarControllerV3.rightNumber == 0)
			{	
				gamePlay.isRightIndicatorOn = false;
			
			}

			if (gamePlay.isRightIndicatorOn == false) {
			
				gamePlay.indicatorMinus.gameObject.SetActive (true);
				PlayerPrefs.SetInt ("CoinsEarned", PlayerPrefs.GetInt ("CoinsEarned") - 100);
			}
			
		}
		if (col.gameObject.tag == "Player" && this.gameObject.transform.tag == "DestroyNoUturn") {
			// A disabled NoUturn collider raises no exit event, so passing here first avoids that
			// zone's penalty.
			GameObject.FindWithTag ("NoUturn").GetComponent<BoxCollider> ().enabled = false;
		}
		if (col.gameObject.tag == "Player" && this.gameObject.transform.tag == "NoUturn") {
			gamePlay.NoUturnMinus.gameObject.SetActive (true);
			PlayerPrefs.SetInt ("CoinsEarned", PlayerPrefs.GetInt ("CoinsEarned") - 100);
		}

		if (col.gameObject.tag == "Player" && this.gameObject.transform.tag == "Uturn" ) {
			// Leaving a U-turn zone with leftNumber 0 costs 100, while 1 marks the U-turn as
			// successful.
			if (RCC_CarControllerV3.leftNumber == 0) {
				gamePlay.indicatorMinus.gameObject.SetActive(true);
				PlayerPrefs.SetInt ("CoinsEarned", PlayerPrefs.GetInt ("CoinsEarned") - 100);
			} 
			else if (RCC_CarControllerV3.leftNumber == 1) {

				gamePlay.UTurnSuccessful = true;
				gamePlay.isLeftIndicatorOn = true;
			}

		}

	}


}

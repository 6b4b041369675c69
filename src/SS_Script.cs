/*
 * Drives a car-selection screen where a counter from 1 to 4 picks which car the camera follows and
 * whether a buy button with a price or a select button is shown. Every switch saves the index
 * under "SelectedCar" in PlayerPrefs, and Start restores it from there. Whether cars 2–4 are owned
 * is kept in PlayerPrefs flags, which initializeCars reads and unlockCars writes, while car 1 is
 * always shown as owned. Buying takes the price from the stored "COINS" balance, refreshes the
 * menu's coin display and shows a feedback message for three seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityStandardAssets.Utility;

public class SS_Script : MonoBehaviour {

	public MainMenuScript MMScript;
	public GameObject car1;
	public GameObject car2;
	public GameObject car3;
	public GameObject car4;
	public GameObject cam;
	public GameObject selectButton;
	public GameObject buyButton;
	public GameObject priceBar;
	public GameObject feedback_wrong;
	public GameObject feedback_successfull;
	/// <summary>
	/// Indexed by car number minus one, so car 2 costs carsPrice[1]; buyCar and initializeCars need
	/// at least four entries.
	/// </summary>
	public int[] carsPrice;

	/// <summary>
	/// Current car, kept between 1 and 4; nextCar and prevCar wrap it around at the ends.
	/// </summary>
	private int counter = 1;

	private void Start ()
	{  
		// Falls back to car 1 when nothing is saved; switch_Cam then writes the value back and
		// sets up the camera and buttons.
		counter = PlayerPrefs.GetInt ("SelectedCar", 1);
		switch_Cam (counter);
	}

	public void selectCar(){
		Debug.Log ("the value of car is : " + counter);
		PlayerPrefs.GetInt ("SelectedCar", counter);
		MMScript.playLevelSelection ();
	}

	/// <summary>
	/// Shows one of the two messages, then after three seconds hides both, whichever was shown.
	/// </summary>
	private IEnumerator showFeedBack(bool done)
	{
		if (done) {
			feedback_successfull.SetActive (true);
		} else {
			feedback_wrong.SetActive (true);
		}
	
		yield return new WaitForSeconds (3);
		feedback_wrong.SetActive (false);
		feedback_successfull.SetActive (false);

	}

	public void buyCar(){
		// The balance falls back to GameConstants._TotalCoins when no "COINS" value is stored,
		// e.g. 500 coins against a price of 300 for car 3 passes and leaves 200.
		if (PlayerPrefs.GetInt ("COINS",GameConstants._TotalCoins) >= carsPrice [counter - 1]) {
			StartCoroutine(showFeedBack(true));


			PlayerPrefs.SetInt("COINS", PlayerPrefs.GetInt("COINS", GameConstants._TotalCoins) - carsPrice[counter-1]);
			MMScript.initializeCoins();
		
			unlockCars (counter);

		
		} else {
			
			StartCoroutine(showFeedBack(false));
		}
	
	}

	/// <summary>
	/// Writes the unlock flag for cars 2–4 and swaps the buy button for select; car 1 writes no
	/// flag because initializeCars always treats it as owned.
	/// </summary>
	private void unlockCars(int carNum){
		switch (carNum) {
		case 1:
			buyButton.SetActive(false);
			selectButton.SetActive(true);
			priceBar.SetActive(false);
			break;
		case 2:
			PlayerPrefs.SetInt("UnlockedCar2",1);
			selectButton.SetActive(true);
			buyButton.SetActive(false);
			priceBar.SetActive(false);
			break;
		case 3:
			PlayerPrefs.SetInt("UnlockedCar3",1);
			selectButton.SetActive(true);
			buyButton.SetActive(false);
			priceBar.SetActive(false);
			break;
		case 4:
			PlayerPrefs.SetInt("UnlockedCar4",1);
			selectButton.SetActive(true);
			buyButton.SetActive(false);
			priceBar.SetActive(false);
			break;
		}
	}

	/// <summary>
	/// A flag of 0 or a missing key means locked, so the price shows as e.g. "300 $" with the buy
	/// button; otherwise only select is shown.
	/// </summary>
	private void initializeCars(int carNum){
		switch (carNum) {
		case 1:
			buyButton.SetActive(false);
			selectButton.SetActive(true);
			priceBar.SetActive(false);
			break;
		case 2:
			if(PlayerPrefs.GetInt("UnlockedCar2",0) == 0){
				selectButton.SetActive(false);
				buyButton.SetActive(true);
				priceBar.SetActive(true);
				priceBar.GetComponent<Text>().text = carsPrice[1].ToString() + " $";
				
			}else {
				selectButton.SetActive(true);
				buyButton.SetActive(false);
				priceBar.SetActive(false);
				
			}
			break;
		case 3:
			if(PlayerPrefs.GetInt("UnlockedCar3",0) == 0){
				selectButton.SetActive(false);
				buyButton.SetActive(true);
				priceBar.SetActive(true);
				priceBar.GetComponent<Text>().text = carsPrice[2].ToString() + " $";
				
			}else {
				selectButton.SetActive(true);
				buyButton.SetActive(false);
				priceBar.SetActive(false);
				
			}
			break;
		case 4:
			if(PlayerPrefs.GetInt("UnlockedCar4",0) == 0){
				selectButton.SetActive(false);
				buyButton.SetActive(true);
				priceBar.SetActive(true);
				priceBar.GetComponent<Text>().text = carsPrice[3].ToString() + " $";
				
			}else {
				selectButton.SetActive(true);
				buyButton.SetActive(false);
				priceBar.SetActive(false);
				
			}
			break;
		}
	}

	public void switch_Cam (int i){
		switch (i) {
		case 1:
			cam.GetComponent<SmoothFollow>().target = car1.transform;
			initializeCars(i);
			PlayerPrefs.SetInt("SelectedCar",1);
			break;
		case 2:
			cam.GetComponent<SmoothFollow>().target = car2.transform;
			PlayerPrefs.SetInt("SelectedCar",2);
			initializeCars(i);
			break;
		case 3:
			cam.GetComponent<SmoothFollow>().target = car3.transform;
			PlayerPrefs.SetInt("SelectedCar",3);
			initializeCars(i);
			break;
		case 4:
			cam.GetComponent<SmoothFollow>().target = car4.transform;
			PlayerPrefs.SetInt("SelectedCar",4);
			initializeCars(i);
			break;
		// An out-of-range index follows and saves car 1, but initializeCars gets the original
		// value, matches no case and leaves the buttons unchanged.
		default :
			cam.GetComponent<SmoothFollow>().target = car1.transform;
			PlayerPrefs.SetInt("SelectedCar",1);
			initializeCars(i);
			break;

			
		}
	
	}

	public void nextCar(){
		// Wraps from the last car back to the first, e.g. 4 becomes 1.
		if (counter == 4) {
			counter = 1;
			switch_Cam (counter);
		}
		else {
			counter ++;
			switch_Cam (counter);
		}
	}

	public void prevCar(){
		// Wraps from the first car to the last, e.g. 1 becomes 4.
		if (counter == 1) {
			counter = 4;
			switch_Cam(counter);
		}
		else {
			counter --;
			switch_Cam(counter);
		}
	}
}

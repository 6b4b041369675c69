/*
 * Sets up one level when it becomes active. Awake places the player car chosen in PlayerPrefs at
 * the spawn transform and hides the other three. Start copies the level's money target, starting
 * crash money and time into GameConstants and the gameplay timer. enableEnemyCars is the hook
 * GamePlayScript calls after the countdown.
 */
using UnityEngine;

public class LevleHandler : MonoBehaviour
{
    public int moneyRequired;
    public int crashMoney;
    public float time;
    public GameObject enemyCars;
    public Transform pCarPosition;
    public GameObject pCar1, pCar2, pCar3, pCar4;
    int currentCar = 1;

    private void Awake()
    {
        // Defaults to car 1. A value outside 1 to 4 hits the default case and leaves all four cars
        // as the scene set them.
        currentCar = PlayerPrefs.GetInt("SelectedCar", 1);
        Debug.Log("current car is : " + currentCar);
        switch (currentCar)
        {
            case 1:
                pCar1.transform.position = pCarPosition.position;
                pCar1.transform.rotation = pCarPosition.rotation;
                pCar1.SetActive(true);
                pCar2.SetActive(false);
                pCar3.SetActive(false);
                pCar4.SetActive(false);
                break;
            case 2:
                pCar1.SetActive(false);
                pCar2.transform.position = pCarPosition.position;
                pCar2.transform.rotation = pCarPosition.rotation;
                pCar2.SetActive(true);
                pCar3.SetActive(false);
                pCar4.SetActive(false);
                break;
            case 3:
                pCar1.SetActive(false);
                pCar2.SetActive(false);
                pCar3.transform.position = pCarPosition.position;
                pCar3.transform.rotation = pCarPosition.rotation;
                pCar3.SetActive(true);
                pCar4.SetActive(false);
                break;
            case 4:
                pCar1.SetActive(false);
                pCar2.SetActive(false);
                pCar3.SetActive(false);
                pCar4.transform.position = pCarPosition.position;
                pCar4.transform.rotation = pCarPosition.rotation;
                pCar4.SetActive(true);
                break;
            default:
                break;
        }
    }
    // Use this for initialization
    void Start()
    {
        // These writes replace the values left by the previous round, and the crash report reads
        // them. The timer call relies on GamePlayScript._instance, which its Awake sets before
        // startLevel activates this level.
        GameConstants.moneyRequired = moneyRequired;
        GameConstants.totalMoneyEarned = crashMoney;
        GamePlayScript._instance.setTimer(time);
    }

    public void enableEnemyCars()
    {
        enemyCars.SetActive(true);
    }
    // Update is called once per frame
    void Update()
    {

    }
}

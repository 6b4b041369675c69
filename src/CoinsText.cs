/*
 * Shows the stored coin balance with a count-up every time the object is enabled.
 * GamePlayScript.resetCoins relies on this to refresh the display after a payout.
 */
using System.Collections;
using System.Collections.Generic;
using ArbazTools.SoundManager;
using UnityEngine;

public class CoinsText : MonoBehaviour
{
    public AudioClip coins;
    int totalCoins = 0;
    


    private void OnEnable()
    {
        totalCoins = PlayerPrefs.GetInt("COINS", GameConstants._TotalCoins);
        Debug.Log("val of totalCoins is : " + totalCoins);
        gameObject.GetComponent<UnityEngine.UI.Text>().text = string.Empty;
        StartCoroutine("showCoins");
    }

    IEnumerator showCoins()
    {
        SoundManager.PlayUISound(coins);
        // Steps by 50 and stops below the total, so the line after the loop sets the exact value;
        // for 1030 the display goes 1000, then 1030.
        for(int i = 0; i < totalCoins; i += 50)
        {
            yield return new WaitForSecondsRealtime(0.001f);
            gameObject.GetComponent<UnityEngine.UI.Text>().text = i.ToString();
        }
        gameObject.GetComponent<UnityEngine.UI.Text>().text = totalCoins.ToString();
    }

    // Update is called once per frame
    void Update()
    {

    }
}

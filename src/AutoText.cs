/*
 * Types out a UI Text's starting text one character at a time. Start captures the full string, and
 * a coroutine shows longer and longer prefixes every 0.1 seconds of scaled time, playing the
 * optional clip at each step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ArbazTools.SoundManager;

public class AutoText : MonoBehaviour
{
    public AudioClip textAudio;
    string objectiveText = string.Empty;
    string currentTxt = string.Empty;
    // Use this for initialization
    void Start()
    {
        objectiveText = gameObject.GetComponent<UnityEngine.UI.Text>().text;
        StartCoroutine("ShowText");
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator ShowText()
    {
        // The bound is inclusive, so the first step shows an empty prefix and the last step shows
        // the whole string.
        for (int i = 0; i <= objectiveText.Length; i++)
        {
            currentTxt = objectiveText.Substring(0, i);
            if (textAudio != null)
            {
                SoundManager.PlayUISound(textAudio);
            }
            GetComponent<UnityEngine.UI.Text>().text = currentTxt;
            yield return new WaitForSeconds(0.1f);
        }
    }
}

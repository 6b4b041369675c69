/*
 * While stop is false, counts the time down and shows the rounded seconds left. It calls
 * LevelFailed once when the time reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{

	public Text txt;
	
	public float time = 30;
	
	public bool stop = true;
	bool once;
	
	void Update()
	{
		
		if(!stop)
		{
			
			time -= Time.deltaTime;

			txt.text = string.Empty + (Mathf.Round(time));
		
		}
		
		// This check also runs while stopped, so a time that starts at or below 0 still fails the
		// level.
		if(time <= 0 && !once)
		{
			GamePlayScript._instance.LevelFailed();
			once = true;
		}
	}
}

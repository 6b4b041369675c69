/*
 * Reacts to trigger contacts. An "EnemyCar" swaps its first child for its second, and the object
 * named "Ecar4" resets the camera's rotation and switches it from following to automatic movement.
 */
using UnityEngine;
using UnityStandardAssets.Utility;

public class mmCollision : MonoBehaviour
{
	public GameObject cam;
	bool once = false;
	
	public void OnTriggerEnter(Collider other)
	{
		

		Debug.Log("Other Gameobject tag is : " + other.gameObject.tag);

		if(other.gameObject.tag == "EnemyCar")
		{
			// The car must have at least two children.
			other.gameObject.transform.GetChild(0).gameObject.SetActive(false);
			other.gameObject.transform.GetChild(1).gameObject.SetActive(true);
		}


		if(other.gameObject.name == "Ecar4")
		{
			cam.transform.rotation = Quaternion.identity;

			cam.gameObject.GetComponent<SmoothFollow>().enabled = false;
			cam.gameObject.GetComponent<AutoMoveAndRotate>().enabled = true;
		}
	}
}

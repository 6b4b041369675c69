/*
 * When this object's particles hit something with a Rigidbody, it pushes that object along this
 * object's forward axis with a force of 50. If the object also has a Renderer, its colour is set
 * to black.
 */
using UnityEngine;

public class ParticleCollision : MonoBehaviour
{
	
	Renderer rend;
	
	void OnParticleCollision(GameObject other)
	{
		if(other.gameObject.GetComponent<Rigidbody>() != null)
		{
			Debug.Log("Force Added on : "+ other.gameObject.name);
			other.gameObject.GetComponent<Rigidbody>().AddForce(transform.forward * 50);

			if(other.gameObject.GetComponent<Renderer>() != null)
			{
				rend = other.gameObject.GetComponent<Renderer>();
				// Renderer.material gives this renderer its own material instance, so only the hit
				// object turns black.
				rend.material.SetColor("_Color", Color.black);
			}	
		}
		
		
	}
}

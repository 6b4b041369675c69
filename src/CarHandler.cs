/*
 * Handles an AI car being hit by a Player- or EnemyCar-tagged object. It stops and removes the
 * car's path follower, pushes both bodies apart, and two seconds later swaps the intact model for
 * the damaged one. The swap happens once per car and increments the shared crashed-car count that
 * GamePlayScript later reports.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CarHandler : MonoBehaviour
{
    public GameObject damageCar, realCar;
    bool once = false;
    bool ekdafa = false;
    public int cardamageCash = 1000;
    public void enableDamageCar()
    {
        StartCoroutine(waitforcar());
    }

    IEnumerator waitforcar()
    {
        yield return new WaitForSeconds(2f);
        if (!once)
        {
            if (gameObject.GetComponent<SWS.splineMove>() != null)
            {
                gameObject.GetComponent<SWS.splineMove>().Stop();
                Destroy(gameObject.GetComponent<SWS.splineMove>());
            }
            damageCar.SetActive(true);
            GameConstants.totalCarsCrashed++;
            realCar.SetActive(false);
            once = true;
        }
    }

    private void OnCollisionEnter(Collision other)
    {
        Debug.Log("other gameobject name is :" + other.gameObject.tag);
        if (other.gameObject.tag == "EnemyCar" || other.gameObject.tag == "Player")
        {
            // The direction points from the contact point back toward this car's centre. This car
            // is pushed along it and the other body the opposite way, each by the impact speed
            // times 25.
            Vector3 direction = other.contacts[0].point - transform.position;
            direction = -direction.normalized;
            if (gameObject.GetComponent<SWS.splineMove>() != null)
            {
                gameObject.GetComponent<SWS.splineMove>().Stop();
            }
            Destroy(gameObject.GetComponent<SWS.splineMove>());
            if (gameObject.GetComponent<Rigidbody>() == null)
            {
                // A Rigidbody is added on demand so the force can act on a car that was moved only
                // along its spline.
                gameObject.AddComponent<Rigidbody>();
            }
            gameObject.GetComponent<Rigidbody>().AddForce(direction * other.relativeVelocity.magnitude * 25);
            if (other.gameObject.GetComponent<Rigidbody>() != null)
            {
                other.gameObject.GetComponent<Rigidbody>().AddForce(-direction * other.relativeVelocity.magnitude * 25);
            }


            enableDamageCar();
        }
    }
}

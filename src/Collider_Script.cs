/*
 * Ends the round when the player's car first hits an EnemyCar-tagged car or the object named
 * Plane. In both cases it stops the timer, records the time and impact strength in GameConstants,
 * and runs waitDamage. waitDamage brakes the car, waits, puts the damaged model at the same pose,
 * and starts the crash report. An enemy hit also spawns effects, switches to a separate camera,
 * knocks both cars apart and triggers that car's damage swap.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Collider_Script : MonoBehaviour
{
    bool once = false;
    public bool damage = false;
    GameObject rccCam;
    bool yoo;
    public GameObject damageCar, ding, camera,particles;
    // Use this for initialization
    void Start()
    { 
        rccCam = GameObject.Find("RCC_Car Camera");
    }
    /// <summary>
    /// Waits use real time so they are not affected by the time scale. done is false for the Plane
    /// case, which shortens the pause from three seconds to 0.3.
    /// </summary>
    IEnumerator waitDamage(bool done = true)
    {
        gameObject.GetComponent<RCC_CarControllerV3>().handbrakeInput = 1;
        if (done)
        {
            yield return new WaitForSecondsRealtime(3f);
        }
        else
        {
            yield return new WaitForSecondsRealtime(0.3f);
        }
        Time.timeScale = 1f;
        damageCar.transform.position = transform.position;
        damageCar.transform.rotation = transform.rotation;
        gameObject.SetActive(false);
        GamePlayScript._instance.hideGPButtons();
        GamePlayScript._instance.generateCrashReport();
        damageCar.SetActive(true);
        yield return new WaitForSecondsRealtime(10);
    }
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "EnemyCar" || collision.gameObject.name=="Plane")
        {
            if (!once)
            {
                if (collision.gameObject.name == "Plane")
                {
                    // Hitting the Plane counts as a crash with a recorded magnitude of 1, and
                    // applies no forces or effects.
                    StartCoroutine(waitDamage(false));
                    GameConstants.maxCollisionMagnitude = 1;
                    GamePlayScript._instance.stopTimer();
                    GameConstants.timeVal = GamePlayScript._instance.getTime();
                    once = true;
                }
                else
                {
                    Instantiate(particles, collision.contacts[0].point, Quaternion.identity);
                    ding.transform.position = collision.contacts[0].point;
                    camera.SetActive(true);
                    rccCam.SetActive(false);
                    Vector3 direction = collision.contacts[0].point - transform.position;
                    direction = -direction.normalized;
                    if (collision.gameObject.GetComponent<SWS.splineMove>() != null)
                    {
                        collision.gameObject.GetComponent<SWS.splineMove>().Stop();
                        Destroy(collision.gameObject.GetComponent<SWS.splineMove>());
                    }
                    if (collision.gameObject.GetComponent<Rigidbody>() == null)
                    {
                        collision.gameObject.AddComponent<Rigidbody>();
                        // A newly added body gets mass 400, so the push below acts on a known
                        // weight.
                        collision.gameObject.GetComponent<Rigidbody>().mass = 400;
                    }
                    collision.gameObject.GetComponent<Rigidbody>().AddForce(-direction * collision.relativeVelocity.magnitude * 1850);
                    // The player car gets a much larger multiplier than the enemy car, 12500
                    // against 1850, each multiplied by the impact speed.
                    gameObject.GetComponent<Rigidbody>().AddForce(direction * collision.relativeVelocity.magnitude * 12500);
                    collision.gameObject.GetComponent<CarHandler>().enableDamageCar();
                    Instantiate(ding, gameObject.transform.position, Quaternion.identity);
                    StartCoroutine(waitDamage());
                    // The raw relative speed is stored here. showNum truncates it to an int for
                    // the payout, so 5.7 counts as 5.
                    GameConstants.maxCollisionMagnitude = collision.relativeVelocity.magnitude;
                    GamePlayScript._instance.stopTimer();
                    GameConstants.timeVal = GamePlayScript._instance.getTime();
                    once = true;
                }
            }
        }
    }
}

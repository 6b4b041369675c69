/*
 * Drives the crash-replay camera. Crashed cars are registered with addCar, which points the
 * RCC_Camera at each one, and the first registration starts a repeating cycle that shows every
 * listed car for two real-time seconds in turn. Ten seconds after that first call, the gameplay
 * buttons are hidden, GamePlayScript's crash report starts and a grayscale filter is added to the
 * nested camera child. Separately, a scan filter on that child is removed fifteen seconds after
 * Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CamScriptCustomized : MonoBehaviour
{
    public List<GameObject> cars;
    private int counter;
    public static CamScriptCustomized _instance;
    bool once = false;
    // Use this for initialization
    void Start()
    {
        _instance = this;
        StartCoroutine(scanCam());
    }
    IEnumerator scanCam()
    {
        yield return new WaitForSeconds(15);
        Destroy(gameObject.transform.GetChild(0).GetChild(0).gameObject.GetComponent<CameraFilterPack_3D_Scan_Scene>());
    }

    public void addCar(GameObject car)
    {
        Debug.Log("Car Added");
        gameObject.GetComponent<RCC_Camera>().SetPlayerCar(car);
        cars.Add(car);
        gameObject.GetComponent<RCC_Camera>().distance = 12f;
        if (!once)
        {
            switch_Camera();
        }
    }

    public void switch_Camera()
    {
        StartCoroutine(changeCameras(cars.Count));
        // changeCameras calls back here after every pass, so the once flag keeps the report and
        // the grayscale from running more than once.
        if (!once)
        {
            StartCoroutine(showReports());
            once = true;
        }
    }

    IEnumerator showReports()
    {
        yield return new WaitForSeconds(10);
        GamePlayScript._instance.hideGPButtons();
        GamePlayScript._instance.generateCrashReport();
        gameObject.transform.GetChild(0).GetChild(0).gameObject.AddComponent<CameraFilterPack_Color_GrayScale>();
    }

    IEnumerator changeCameras(int count)
    {
        for (int i = 0; i < count; i++)
        {
            yield return new WaitForSecondsRealtime(2f);
            gameObject.GetComponent<RCC_Camera>().SetPlayerCar(cars[i]);
        }
        switch_Camera();
    }

    IEnumerator delayTimeScale()
    {
        Time.timeScale = 0.3f;
        yield return new WaitForSecondsRealtime(5f);
        Time.timeScale = 1f;
    }

    public void removeCar(GameObject car)
    {
        cars.Remove(car);
    }
}

using UnityEngine;

public class IgnoreTimeScaleParticles : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // While the game is slowed or paused, steps the particles by real frame time so effects
        // keep normal speed.
        if (Time.timeScale < 1.0f) GetComponent<ParticleSystem>().Simulate(Time.unscaledDeltaTime, true, false);
    }
}

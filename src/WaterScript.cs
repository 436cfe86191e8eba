/*
 * Spawns a watering particle effect after a delay. StartWater arms a countdown of TimerFull
 * seconds; when it runs out, the Particles prefab is copied at PlaceHolder, played, and kept at
 * PlaceHolder's position each frame. Releasing Q or calling StopWater destroys the copy and resets
 * both flags.
 */
using UnityEngine;

public class WaterScript : MonoBehaviour
{
    public bool WaterNow;
    public bool Watering;

    public GameObject Particles;
    public GameObject InGameParticles;
    public ParticleSystem Drops;
    public Transform PlaceHolder;

    public float TimerFull;
    public float TimerNow = 0;
    // Update is called once per frame
    void Update()
    {

        if (WaterNow) {
            TimerNow -= Time.deltaTime;
            // Once the particles have started, Watering clears WaterNow on the next frame, so only
            // one copy is made.
            if (Watering)
            {
                WaterNow = false;
            }
            else if ( TimerNow <= 0)
            {
                // The copy takes PlaceHolder's local rotation, not its world rotation.
                InGameParticles = Instantiate(Particles, PlaceHolder.transform.position, PlaceHolder.transform.localRotation);
                
                Drops=InGameParticles.GetComponent<ParticleSystem>();
                Drops.Play();
                Watering = true;
            }
            

        }

        if (Watering) {
            InGameParticles.transform.position = PlaceHolder.transform.position;
        }

        // Releasing Q destroys the particles and cancels a pending StartWater every frame; Destroy
        // on a missing object does nothing.
        if (!Input.GetKey(KeyCode.Q))
        {
            StopWater();
        }

    }


    public void StartWater()
    {
        WaterNow = true;
        TimerNow = TimerFull;

    }

    public void StopWater()
    {
        Destroy(InGameParticles);
        Watering = false;
        WaterNow = false;
    }

}

/*
 * A flower that grows through stages while watered and wilts back when not. Watering is set by any
 * collider staying in its trigger but cleared on every frame Q is not held, so growth needs both
 * contact and the key. Each step up to StageCounter takes BigTime seconds of watering; without
 * water, each step down to stage 1 takes a random BigShrink drawn from MidRandom ± variance.
 * Stages 1 to 3 put the Barren, Changed or Blooming material on all three surfaces.
 */
using UnityEngine;

public class Flower : MonoBehaviour
{
    public bool Watering;

    public float MidRandom;
    public float variance;

    public float growTime;
    public float BigTime;

    public int Stage;
    public int SavedStage;
    public int StageCounter;
    public bool switchRandomness; 


    public Renderer Surface1;
    public Renderer Surface2;
    public Renderer Surface3;

    public Material Barren;
    public Material Changed;
    public Material Blooming;

    public float ShrinkTime;
    public float BigShrink;

    public GameObject Can;

    public void Start()
    {
        Surface1.material = Barren;
        Surface2.material = Barren;
        Surface3.material = Barren;

        // Initial wilt delay; e.g. MidRandom 5 and variance 2 give a value between 3 and 7
        // seconds.
        BigShrink = Random.Range(MidRandom - variance, MidRandom + variance);

    }

    public void OnTriggerStay(Collider other)
    {

        Can = other.gameObject;

        Watering = true;
    }

    // Update is called once per frame
    public void Update()
    {
        if (!Input.GetKey(KeyCode.Q))
        {
            Watering = false;
        }
        if (Watering)
        {

            ShrinkTime = 0;

            if (Stage < StageCounter)
            {
                // growTime counts up to BigTime, then one stage is added and the timer restarts;
                // with BigTime 3 and a high enough StageCounter, going from stage 1 to 3 takes
                // about 6 seconds of watering.
                if (growTime >= BigTime)
                {
                    Stage++;
                    ShrinkTime = 0;
                    growTime = 0;
                }
                else
                {
                    growTime += Time.deltaTime;
                }
            }
        }
        else
        {
            if (Stage > 1)
            {


                // A fresh wilt delay is drawn after each lost stage, so successive steps down take
                // different times.
                if (switchRandomness)
                {
                    BigShrink = Random.Range(MidRandom - variance, MidRandom + variance);
                    ShrinkTime = 0;
                    switchRandomness = false;
                }

                if (ShrinkTime >= BigShrink)
                {
                    Stage--;
                    growTime = 0;
                    switchRandomness = true;
                }
                else
                {
                    growTime = 0;

                    ShrinkTime += Time.deltaTime;
                }
            }
        }
        // Materials are reassigned only when Stage changes; a stage outside 1 to 3 leaves both the
        // materials and SavedStage as they were.
        if (SavedStage != Stage)
        {
            if (Stage == 1)
            {
                Surface1.material = Barren;
                Surface2.material = Barren;
                Surface3.material = Barren;
                SavedStage = Stage;
            }
            else if (Stage == 2)
            {
                Surface1.material = Changed;
                Surface2.material = Changed;
                Surface3.material = Changed;
                SavedStage = Stage;
            }
            else if (Stage == 3)
            {
                Surface1.material = Blooming;
                Surface2.material = Blooming;
                Surface3.material = Blooming;
                SavedStage = Stage;
            }
        }

    }


}

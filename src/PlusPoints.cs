/*
 * Score popup that rises by speed units each physics step and destroys itself once above borderY.
 */
using UnityEngine;

public class PlusPoints : MonoBehaviour
{
    public float speed;
    public float borderY;
    void Start()
    {
    }

    void Update()
    {
        if (transform.position.y > borderY) {
            Destroy(gameObject);
        }

    }

    void FixedUpdate()
    {
        transform.Translate(0.0f, speed, 0.0f);
    }
}

/*
 * Slides its object left by speed units per second of scaled time, after StartScrollingBG is
 * called.
 */
using UnityEngine;

public class BGMove : MonoBehaviour
{
    public float speed;

    private bool isScrolling;

    public void StartScrollingBG()
    {
        isScrolling = true;
    }

    void Update()
    {
        if (isScrolling)
        {
            transform.position -= new Vector3(speed * Time.deltaTime, 0f, 0f);
        }
    }
}

/*
 * Bobs the object up and down between y 0.4 and 0.5, moving at half of _speed units per second and
 * starting downward.
 */
using UnityEngine;

public class UI_Floating_Image : MonoBehaviour
{
    [SerializeField]
    float _speed = 0.2f;

    bool goingDown;

    void Start()
    {
        goingDown = true;
    }

    void Update()
    {
        if (goingDown)
        {
            transform.Translate(new Vector3(0, -0.5f, 0) * _speed * Time.deltaTime);
        }
        else if (!goingDown)
        {
            transform.Translate(new Vector3(0, 0.5f, 0) * _speed * Time.deltaTime);
        }

        // Direction flips only at these bounds, so an object starting outside the band first moves
        // back toward it.
        if(transform.position.y >= 0.5)
        {
            goingDown = true;
        }
        else if(transform.position.y <= 0.4)
        {
            goingDown = false;
        }
    }
}

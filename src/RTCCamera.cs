/*
 * Orbits this object around a target each frame: touch drags on the right half of the screen
 * adjust yaw and pitch, and the object is then placed at a rotated offset from the target.
 */
using UnityEngine;

public class RTCCamera : MonoBehaviour
{
    public float distance = 10;

    public float heightOffset = 3.5f;

    private  float x = 0;

    private float y = 0;

    public float xspeed;

    public float yspeed;

    private Touch touch;

    public Transform target;

    private Rect touchArea;


    void Awake()
    {
     Vector3   angles = transform.eulerAngles;

        // Yaw comes from the euler y angle and pitch from the euler x angle.
        x = angles.y;

        y = angles.x;

        if (gameObject.GetComponent<Rigidbody>() != null)

        {

            gameObject.GetComponent<Rigidbody>().freezeRotation = true;

        }

    }



    void Update()
    {
        // The rect spans x from half the width to 1.5 widths, so with width 1000 only touches at x
        // 500 or more count.
        touchArea = new Rect(Screen.width * 0.5f, 0f, Screen.width, Screen.height);


        int size = Input.touchCount;

        for (int i = 0; i < size; i++)

        {


            touch = Input.GetTouch(i);

            if (touchArea.Contains(touch.position))
            {
                x += touch.deltaPosition.x * xspeed * 0.02f;

                y -= touch.deltaPosition.y * yspeed * 0.02f;

            }

        }


        // A fixed 30 degrees is added to pitch, and roll is always zero.
        Quaternion rotation = Quaternion.Euler(y + 30 ,x, 0);

        // With no rotation, distance 10 and height 3.5, the object sits at the target plus (0,
        // 3.5, -10).
        Vector3 position = rotation * new Vector3(0, heightOffset, -distance) + target.position;

        transform.rotation = rotation;
        transform.position = position;


        }

    }

/*
 * Animates a wing mesh between a folded and an extended height and switches the airplane mode that
 * drives it. Start tints the mesh from a saved per-car color, OnEnable makes tagged wing colliders
 * solid and keeps one in wingCollider, and toggleAirplaneMode flips scaleX, which LateUpdate
 * follows each frame.
 */
using UnityEngine;

public class ScaleX : MonoBehaviour
{
    public bool scaleX;
    private BoxCollider wingCollider;
    public GameObject flameObject;

    void Start()
    {
        ColorLoader cl = GetComponentInParent<ColorLoader>();

        // The saved index for this car picks one of the first eight Colors entries; an unsaved key
        // reads as 0, and values outside 0 to 7 leave the reflect color unchanged.
        if (PlayerPrefs.GetInt("CarColor" + cl.CarID) == 0)
        {
            GetComponent<MeshRenderer>().material.SetColor("_ReflectColor", cl.Colors[0]);
        }

        if (PlayerPrefs.GetInt("CarColor" + cl.CarID) == 1)
        {
            GetComponent<MeshRenderer>().material.SetColor("_ReflectColor", cl.Colors[1]);
        }

        if (PlayerPrefs.GetInt("CarColor" + cl.CarID) == 2)
        {
            GetComponent<MeshRenderer>().material.SetColor("_ReflectColor", cl.Colors[2]);
        }

        if (PlayerPrefs.GetInt("CarColor" + cl.CarID) == 3)
        {
            GetComponent<MeshRenderer>().material.SetColor("_ReflectColor", cl.Colors[3]);
        }

        if (PlayerPrefs.GetInt("CarColor" + cl.CarID) == 4)
        {
            GetComponent<MeshRenderer>().material.SetColor("_ReflectColor", cl.Colors[4]);
        }

        if (PlayerPrefs.GetInt("CarColor" + cl.CarID) == 5)
        {
            GetComponent<MeshRenderer>().material.SetColor("_ReflectColor", cl.Colors[5]);
        }

        if (PlayerPrefs.GetInt("CarColor" + cl.CarID) == 6)
        {
            GetComponent<MeshRenderer>().material.SetColor("_ReflectColor", cl.Colors[6]);
        }

        if (PlayerPrefs.GetInt("CarColor" + cl.CarID) == 7)
        {
            GetComponent<MeshRenderer>().material.SetColor("_ReflectColor", cl.Colors[7]);
        }       

    }

    void LateUpdate()
    {
        if (scaleX)
        {
            GetComponent<MeshRenderer>().enabled = true;

            // Growth is 0.01 per frame with no time scaling, so going from 0.14 to the 0.6 cap
            // takes about 46 frames.
            if (transform.localScale.y < 0.6f)
            {
                transform.localScale += new Vector3(0, 0.01f, 0);
            }           
        }

        else if (!scaleX)
        {           
            // The renderer is hidden only once the height is at or below 0.14, so the mesh stays
            // visible while it shrinks.
            if(transform.localScale.y > 0.14f)
            {
                transform.localScale -= new Vector3(0, 0.01f, 0);
            }

            else GetComponent<MeshRenderer>().enabled = false;
        }

        
    }

    private void OnEnable()
    {
        GetComponent<MeshRenderer>().enabled = true;

        GameObject[] wingList = GameObject.FindGameObjectsWithTag("Wing");
        foreach(GameObject wing in wingList)
        {
            // Each pass overwrites wingCollider, so afterwards it holds the last wing found, or
            // null if that wing has no BoxCollider.
            wingCollider = wing.GetComponent<BoxCollider>();
            if(wingCollider)
            {
                wingCollider.isTrigger = false;
            }
        }
    }

    public void toggleAirplaneMode()
    {
        scaleX = !scaleX; //turn airplane mode on and off whenever button is pressed

        // Without a wingCollider the mode still flips and LateUpdate scales the mesh, but the
        // collider, flame and drag are left alone.
        if(scaleX && wingCollider) //if airplane mode is on
        {
            wingCollider.isTrigger = false; //enable collider
            if (flameObject) 
            {
                flameObject.SetActive(true); //enable flame object
            }
        }
        else if(wingCollider) //if airplane mode is off
        {
            wingCollider.isTrigger = true; //make collider a trigger to avoid all weird collision
            if (flameObject) 
            {
                flameObject.SetActive(false); //disable flame object
            }
            foreach (Rigidbody rb in transform.GetComponentsInParent<Rigidbody>()) //reset angular drag to prevent car spinning out like crazy
            {
                rb.angularDrag = 0.5f;
            }
        }
    }
}

/*
 * Plays a loss sound, shows the failure menu and freezes the player's Rigidbody when an object
 * tagged Master_Player collides with this object.
 */
using System.Collections;
using UnityEngine;
public class WatrTouch : MonoBehaviour
{
    private AudioSource As;
    public AudioClip clipLost;
    public GameObject FailedMenu;

    private IEnumerator Start()
    {
        As = this.gameObject.AddComponent<AudioSource>();
        // A spatialBlend of 0 plays the clip as 2D, so its volume does not depend on listener
        // distance.
        As.spatialBlend = 0;
        As.playOnAwake = false;
        As.loop = false;
        yield return new WaitForSeconds(0.03f);
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.tag == "Master_Player")
        {
            As.clip = clipLost;
            As.Play();
            FailedMenu.SetActive(true);
            GameObject.FindGameObjectWithTag("Master_Player").GetComponent<Rigidbody>().isKinematic = true;
        }
    }
}

/*
 * Public car index and colour palette, with no behaviour of its own.
 */
using UnityEngine;

public class ColorLoader : MonoBehaviour
{
    public int CarID;

    public Color[] Colors;
}

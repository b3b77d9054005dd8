/*
 * Per-icon data that IconControl and ShipControl read to place, scale and trail each icon.
 */
using UnityEngine;

public class IconInfo : MonoBehaviour
{
    public string uniqueIdentifier;
    public GameObject planetRef;
    public int scaleMultiplier;
    public int scaleDistance;
    public float trailLength;
    public float trailWidth;
}

/*
 * Keeps the player's map icon on the player and sizes the icon and its trail for the current
 * camera distance. It reads the player directly instead of through a planetRef. Awake finds the
 * camera and Start finds the player, and then Start and Update run the same five setters in the
 * same order. Position and rotation are copied outright. Scale and trail width use getIconScale
 * with this object's own IconInfo, and trail time is divided by the time multiplier.
 */
using UnityEngine;
//This class replicates the behaviours of the iconControl script for the purposes of scaling the players icon + trail.
public class ShipControl : MonoBehaviour
{
    /// <summary>
    /// Source of systemFocus, both distances and zoomIncrement.
    /// </summary>
    private GameObject mainCamera;
    /// <summary>
    /// Set in Start, which Unity runs before this component's first Update, so every setter can use
    /// it from then on.
    /// </summary>
    private GameObject playerObject;

    private void Awake()
    {
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
    }
    // Start is called before the first frame update
    void Start()
    {
        // Must come before the setter calls below, since all of them dereference playerObject.
        playerObject = GameObject.FindGameObjectWithTag("Player");
        Debug.Log(playerObject);
        setIconPosition();
        setIconRotation();
        setIconScale();
        setIconTrailLength();
        setIconTrailWidth();
    }

    // Update is called once per frame
    void Update()
    {
        setIconPosition();
        setIconRotation();
        setIconScale();
        setIconTrailLength();
        setIconTrailWidth();
    }
    private void setIconPosition()
    {
        // Matches the player's world position exactly, z included.
        gameObject.transform.position = playerObject.transform.position;
    }
    private void setIconRotation()
    {
        // Copies the orientation instead of accumulating a rate as the planet icons do, so the
        // icon always points where the ship points.
        gameObject.transform.rotation = playerObject.transform.rotation;
    }
    private void setIconScale()
    {
        // Player localScale times scaleMultiplier times the distance factor, using systemDistance
        // in Sun view and cameraDistance otherwise. Z is set to 0.
        if(mainCamera.GetComponent<CameraControl>().systemFocus)
            gameObject.transform.localScale = new Vector3((playerObject.transform.localScale.x) * gameObject.GetComponent<IconInfo>().scaleMultiplier * getIconScale(Mathf.Abs(mainCamera.GetComponent<CameraControl>().systemDistance)), //x
                                                          (playerObject.transform.localScale.y) * gameObject.GetComponent<IconInfo>().scaleMultiplier * getIconScale(Mathf.Abs(mainCamera.GetComponent<CameraControl>().systemDistance)), //y
                                                           0); //z
        else gameObject.transform.localScale = new Vector3((playerObject.transform.localScale.x) * gameObject.GetComponent<IconInfo>().scaleMultiplier * getIconScale(Mathf.Abs(mainCamera.GetComponent<CameraControl>().cameraDistance)), //x
                                                          (playerObject.transform.localScale.y) * gameObject.GetComponent<IconInfo>().scaleMultiplier * getIconScale(Mathf.Abs(mainCamera.GetComponent<CameraControl>().cameraDistance)), //y
                                                           0); //z
    }
    private void setIconTrailLength()
    {
        // Enabled each frame. Time becomes trailLength over the multiplier, so at 0.25x a
        // trailLength of 1 lasts 4 seconds.
        gameObject.GetComponent<TrailRenderer>().enabled = true;
        gameObject.GetComponent<TrailRenderer>().time = gameObject.GetComponent<IconInfo>().trailLength / playerObject.GetComponent<Player>().getTimeMultiplier();
    }
    private void setIconTrailWidth()
    {
        // Width follows the same distance factor as the icon's scale.
        if(mainCamera.GetComponent<CameraControl>().systemFocus) 
            gameObject.GetComponent<TrailRenderer>().widthMultiplier = gameObject.GetComponent<IconInfo>().trailWidth * getIconScale(Mathf.Abs(mainCamera.GetComponent<CameraControl>().systemDistance));
        else gameObject.GetComponent<TrailRenderer>().widthMultiplier = gameObject.GetComponent<IconInfo>().trailWidth * getIconScale(Mathf.Abs(mainCamera.GetComponent<CameraControl>().cameraDistance));
    }
    private float getIconScale(float distance)
    {
        // Uses the same tiers as IconControl.getIconScale, against this icon's scaleDistance. With
        // scaleDistance 2 and zoomIncrement 2, distance 8 first matches power 2 (7 < 8 < 9) and
        // gives 0.3. A distance of 1023 or more gives 1.
        if(distance >= (gameObject.GetComponent<IconInfo>().scaleDistance * Mathf.Pow(mainCamera.GetComponent<CameraControl>().zoomIncrement, 9)) - 1) return 1F;
        else if((gameObject.GetComponent<IconInfo>().scaleDistance * Mathf.Pow(mainCamera.GetComponent<CameraControl>().zoomIncrement, 8)) - 1 < distance
                && (gameObject.GetComponent<IconInfo>().scaleDistance * Mathf.Pow(mainCamera.GetComponent<CameraControl>().zoomIncrement, 8)) + 1 > distance) return 0.9F;
        else if((gameObject.GetComponent<IconInfo>().scaleDistance * Mathf.Pow(mainCamera.GetComponent<CameraControl>().zoomIncrement, 7)) - 1 < distance
                && (gameObject.GetComponent<IconInfo>().scaleDistance * Mathf.Pow(mainCamera.GetComponent<CameraControl>().zoomIncrement, 7)) + 1 > distance) return 0.8F;
        else if((gameObject.GetComponent<IconInfo>().scaleDistance * Mathf.Pow(mainCamera.GetComponent<CameraControl>().zoomIncrement, 6)) - 1 < distance
                && (gameObject.GetComponent<IconInfo>().scaleDistance * Mathf.Pow(mainCamera.GetComponent<CameraControl>().zoomIncrement, 6)) + 1 > distance) return 0.7F;
        else if((gameObject.GetComponent<IconInfo>().scaleDistance * Mathf.Pow(mainCamera.GetComponent<CameraControl>().zoomIncrement, 5)) - 1 < distance
                && (gameObject.GetComponent<IconInfo>().scaleDistance * Mathf.Pow(mainCamera.GetComponent<CameraControl>().zoomIncrement, 5)) + 1 > distance) return 0.6F;
        else if((gameObject.GetComponent<IconInfo>().scaleDistance * Mathf.Pow(mainCamera.GetComponent<CameraControl>().zoomIncrement, 4)) - 1 < distance
                && (gameObject.GetComponent<IconInfo>().scaleDistance * Mathf.Pow(mainCamera.GetComponent<CameraControl>().zoomIncrement, 4)) + 1 > distance) return 0.5F;
        else if((gameObject.GetComponent<IconInfo>().scaleDistance * Mathf.Pow(mainCamera.GetComponent<CameraControl>().zoomIncrement, 3)) - 1 < distance
                && (gameObject.GetComponent<IconInfo>().scaleDistance * Mathf.Pow(mainCamera.GetComponent<CameraControl>().zoomIncrement, 3)) + 1 > distance) return 0.4F;
        else if((gameObject.GetComponent<IconInfo>().scaleDistance * Mathf.Pow(mainCamera.GetComponent<CameraControl>().zoomIncrement, 2)) - 1 < distance
                && (gameObject.GetComponent<IconInfo>().scaleDistance * Mathf.Pow(mainCamera.GetComponent<CameraControl>().zoomIncrement, 2)) + 1 > distance) return 0.3F;
        else if((gameObject.GetComponent<IconInfo>().scaleDistance * Mathf.Pow(mainCamera.GetComponent<CameraControl>().zoomIncrement, 1)) - 1 < distance
                && (gameObject.GetComponent<IconInfo>().scaleDistance * Mathf.Pow(mainCamera.GetComponent<CameraControl>().zoomIncrement, 1)) + 1 > distance) return 0.2F;
        else if((gameObject.GetComponent<IconInfo>().scaleDistance * Mathf.Pow(mainCamera.GetComponent<CameraControl>().zoomIncrement, 0)) - 1 < distance
                && (gameObject.GetComponent<IconInfo>().scaleDistance * Mathf.Pow(mainCamera.GetComponent<CameraControl>().zoomIncrement, 0)) + 1 > distance) return 0.1F;
        else return 0F;
    }
}

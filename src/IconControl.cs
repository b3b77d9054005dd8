/*
 * Keeps each body's map icon on its body, spinning at the body's orbital rate and sized for the
 * current camera distance. Awake collects every BodyIcon-tagged object, the player and the camera.
 * Start and Update then run the same five setters for every array entry except the last. Size and
 * trail width share getIconScale, which turns the camera distance into a stepped factor from 0 to
 * 1, measured against each icon's scaleDistance and powers of zoomIncrement. Trail time is divided
 * by the player's time multiplier.
 */
using UnityEngine;

public class IconControl : MonoBehaviour
{
    //Variable declaration
    public GameObject[] iconObjects;
    /// <summary>
    /// Read each frame for getTimeMultiplier, which scales icon spin and trail time.
    /// </summary>
    private GameObject playerObject;
    /// <summary>
    /// Its CameraControl supplies systemFocus, both distances and zoomIncrement.
    /// </summary>
    private GameObject mainCamera;

    // Awake is called when the game is loaded
    private void Awake()
    {
        // Awake overwrites this public field with every BodyIcon-tagged object, so any inspector
        // assignment is replaced.
        iconObjects = GameObject.FindGameObjectsWithTag("BodyIcon");
        playerObject = GameObject.FindGameObjectWithTag("Player");
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
    }
    // Start is called just before any of the Update methods is called the first time
    void Start()
    {
        // With an empty array the bound is -1, and with one icon it is 0, so in both cases nothing
        // runs.
        for(int i = 0; i < (iconObjects.Length - 1); i++) //extra icon assigned to player
        {
            setIconPosition(i);
            setIconRotation(i);
            Debug.Log(i);
            setIconScale(i);
            setIconTrailLength(i);
            setIconTrailWidth(i);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Like Start this loop stops one short of the end: the player's icon is ShipControl's.
        for(int i = 0; i < (iconObjects.Length - 1); i++)
        {
            setIconPosition(i);
            setIconRotation(i);
            setIconScale(i);
            setIconTrailLength(i);
            setIconTrailWidth(i);
        }
    }
    // Sets the height & width of the icons to follow the planets. Without this, their positions would remain at centre.
    private void setIconPosition(int index)
    {
        // Copies the world position from planetRef, so each icon's IconInfo must reference a body.
        iconObjects[index].transform.position = iconObjects[index].GetComponent<IconInfo>().planetRef.transform.position;
    }

    // Rotates the icon at the rotation speed of its planet
    private void setIconRotation(int index)
    {
        // Turns the icon by degrees per second from getTimeScale, times deltaTime, times the time
        // multiplier, the same product BodyOrbit uses for its circular step. Speed 10, multiplier
        // 2 and a 0.02 s frame turn the icon 0.4 degrees. The rotation accumulates rather than
        // being set outright.
        iconObjects[index].transform.Rotate(new Vector3(0, 0, iconObjects[index].GetComponent<IconInfo>().planetRef.GetComponent<BodyOrbit>().getTimeScale()) * Time.deltaTime * playerObject.GetComponent<Player>().getTimeMultiplier(), Space.Self);
    }

    // Controls the scale of each icon
    private void setIconScale(int index)
    {
        // Scale is the body's scale times scaleMultiplier times the distance factor, measured
        // against systemDistance in Sun view and cameraDistance otherwise. Z is forced to 0, and a
        // factor of 0 shrinks the icon to nothing.
        if(mainCamera.GetComponent<CameraControl>().systemFocus)
            iconObjects[index].transform.localScale = new Vector3(
                (iconObjects[index].GetComponent<IconInfo>().planetRef.transform.localScale.x) * 
                iconObjects[index].GetComponent<IconInfo>().scaleMultiplier * 
                getIconScale(Mathf.Abs(mainCamera.GetComponent<CameraControl>().systemDistance),index), //x
                (iconObjects[index].GetComponent<IconInfo>().planetRef.transform.localScale.y) * 
                iconObjects[index].GetComponent<IconInfo>().scaleMultiplier * 
                getIconScale(Mathf.Abs(mainCamera.GetComponent<CameraControl>().systemDistance),index), //y
                0); //z
        else iconObjects[index].transform.localScale = new Vector3(
                (iconObjects[index].GetComponent<IconInfo>().planetRef.transform.localScale.x) * 
                iconObjects[index].GetComponent<IconInfo>().scaleMultiplier * 
                getIconScale(Mathf.Abs(mainCamera.GetComponent<CameraControl>().cameraDistance),index), //x
                (iconObjects[index].GetComponent<IconInfo>().planetRef.transform.localScale.y) * 
                iconObjects[index].GetComponent<IconInfo>().scaleMultiplier * 
                getIconScale(Mathf.Abs(mainCamera.GetComponent<CameraControl>().cameraDistance),index), //y
                0); //z
    }

    // Sets the trail length of the planets relative to the time multiplier
    private void setIconTrailLength(int index)
    {
        // Re-enabled every frame. Time is set to trailLength over the multiplier, so trailLength 8
        // at 4x lasts 2 seconds.
        iconObjects[index].GetComponent<TrailRenderer>().enabled = true;
        iconObjects[index].GetComponent<TrailRenderer>().time = iconObjects[index].GetComponent<IconInfo>().trailLength / playerObject.GetComponent<Player>().getTimeMultiplier();
    }
    private void setIconTrailWidth(int index)
    {
        // Width uses the same distance factor as the scale, so a trail shrinks and grows with its
        // icon.
        if(mainCamera.GetComponent<CameraControl>().systemFocus)
            iconObjects[index].GetComponent<TrailRenderer>().widthMultiplier = iconObjects[index].GetComponent<IconInfo>().trailWidth * getIconScale(Mathf.Abs(mainCamera.GetComponent<CameraControl>().systemDistance),index);
        else iconObjects[index].GetComponent<TrailRenderer>().widthMultiplier = iconObjects[index].GetComponent<IconInfo>().trailWidth * getIconScale(Mathf.Abs(mainCamera.GetComponent<CameraControl>().cameraDistance),index);
    }
    // Scales the icons in steps with the camera distance instead of switching them off abruptly.
    private float getIconScale(float distance, int index)
    {
        // A distance at or beyond scaleDistance times zoomIncrement^9, minus 1, returns 1.
        // Otherwise the first power k, from 8 down to 0, whose value lies strictly within 1 of the
        // distance gives 0.1 times (k+1), and anything else gives 0. With scaleDistance 1 and
        // zoomIncrement 2, distance 512 gives 1, 256 gives 0.9, 1 gives 0.1, and 3 or 0 give 0.
        if(distance >= (iconObjects[index].GetComponent<IconInfo>().scaleDistance * Mathf.Pow(mainCamera.GetComponent<CameraControl>().zoomIncrement, 9)) - 1) return 1F;
        else if((iconObjects[index].GetComponent<IconInfo>().scaleDistance * Mathf.Pow(mainCamera.GetComponent<CameraControl>().zoomIncrement, 8)) - 1 < distance
                && (iconObjects[index].GetComponent<IconInfo>().scaleDistance * Mathf.Pow(mainCamera.GetComponent<CameraControl>().zoomIncrement, 8)) + 1 > distance) return 0.9F;
        else if((iconObjects[index].GetComponent<IconInfo>().scaleDistance * Mathf.Pow(mainCamera.GetComponent<CameraControl>().zoomIncrement, 7)) - 1 < distance
                && (iconObjects[index].GetComponent<IconInfo>().scaleDistance * Mathf.Pow(mainCamera.GetComponent<CameraControl>().zoomIncrement, 7)) + 1 > distance) return 0.8F;
        else if((iconObjects[index].GetComponent<IconInfo>().scaleDistance * Mathf.Pow(mainCamera.GetComponent<CameraControl>().zoomIncrement, 6)) - 1 < distance
                && (iconObjects[index].GetComponent<IconInfo>().scaleDistance * Mathf.Pow(mainCamera.GetComponent<CameraControl>().zoomIncrement, 6)) + 1 > distance) return 0.7F;
        else if((iconObjects[index].GetComponent<IconInfo>().scaleDistance * Mathf.Pow(mainCamera.GetComponent<CameraControl>().zoomIncrement, 5)) - 1 < distance
                && (iconObjects[index].GetComponent<IconInfo>().scaleDistance * Mathf.Pow(mainCamera.GetComponent<CameraControl>().zoomIncrement, 5)) + 1 > distance) return 0.6F;
        else if((iconObjects[index].GetComponent<IconInfo>().scaleDistance * Mathf.Pow(mainCamera.GetComponent<CameraControl>().zoomIncrement, 4)) - 1 < distance
                && (iconObjects[index].GetComponent<IconInfo>().scaleDistance * Mathf.Pow(mainCamera.GetComponent<CameraControl>().zoomIncrement, 4)) + 1 > distance) return 0.5F;
        else if((iconObjects[index].GetComponent<IconInfo>().scaleDistance * Mathf.Pow(mainCamera.GetComponent<CameraControl>().zoomIncrement, 3)) - 1 < distance
                && (iconObjects[index].GetComponent<IconInfo>().scaleDistance * Mathf.Pow(mainCamera.GetComponent<CameraControl>().zoomIncrement, 3)) + 1 > distance) return 0.4F;
        else if((iconObjects[index].GetComponent<IconInfo>().scaleDistance * Mathf.Pow(mainCamera.GetComponent<CameraControl>().zoomIncrement, 2)) - 1 < distance
                && (iconObjects[index].GetComponent<IconInfo>().scaleDistance * Mathf.Pow(mainCamera.GetComponent<CameraControl>().zoomIncrement, 2)) + 1 > distance) return 0.3F;
        else if((iconObjects[index].GetComponent<IconInfo>().scaleDistance * Mathf.Pow(mainCamera.GetComponent<CameraControl>().zoomIncrement, 1)) - 1 < distance
                && (iconObjects[index].GetComponent<IconInfo>().scaleDistance * Mathf.Pow(mainCamera.GetComponent<CameraControl>().zoomIncrement, 1)) + 1 > distance) return 0.2F;
        else if((iconObjects[index].GetComponent<IconInfo>().scaleDistance * Mathf.Pow(mainCamera.GetComponent<CameraControl>().zoomIncrement, 0)) - 1 < distance
                && (iconObjects[index].GetComponent<IconInfo>().scaleDistance * Mathf.Pow(mainCamera.GetComponent<CameraControl>().zoomIncrement, 0)) + 1 > distance) return 0.1F;
        else return 0F;
    }
}

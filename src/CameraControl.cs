/*
 * Places the camera at -distance on the Z axis under either the player or the Sun, and steps that
 * distance with the mouse wheel while showing it in the zoom label. Holding Jump keeps the Sun
 * view only while the key is held. Input is ignored until Player.started becomes true. Each focus
 * or zoom input also marks the matching hint in Controls.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraControl : MonoBehaviour
{
    private GameObject playerObject;
    private GameObject sunObject;

    /// <summary>
    /// Public so IconControl and ShipControl can choose which distance to scale by; once started,
    /// it is rewritten every frame from the Jump key.
    /// </summary>
    public bool systemFocus;
    public int maxSystemDistance;
    public int minSystemDistance;
    public int systemDistance;

    public int maxCameraDistance;
    public int minCameraDistance;
    /// <summary>
    /// Serves as the negated camera Z offset and as the number in the zoom label; the icon scripts
    /// also read it.
    /// </summary>
    public int cameraDistance;
    /// <summary>
    /// Factor that each wheel notch multiplies or integer-divides a distance by; icon scaling uses
    /// its powers as thresholds.
    /// </summary>
    public int zoomIncrement;

    // Awake is called when the game is loaded
    private void Awake()
    {
        playerObject = GameObject.FindGameObjectWithTag("Player");
        sunObject = GameObject.Find("Sun");
        systemFocus = false;
    }
    void Start()
    {
        setFocusPosition();
        GameObject.Find("ZoomMultitxt").GetComponent<Text>().text = "Zoom Multiplier: " + cameraDistance + "x";
    }

    // Update is called once per frame
    void Update()
    {
        // Until started is true, the camera stays where Start put it.
        if(playerObject.GetComponent<Player>().started)
        {
            if(Input.GetButton("Jump")) //press spacebar for alternative focus on the solar system
            {
                systemFocus = true;
                setFocusPosition();
                GameObject.Find("Controls").GetComponent<Controls>().setSpacePressed();
            }
            else
            {
                systemFocus = false;
                setFocusPosition();
            }

            if(systemFocus) setSystemZoom();
            else setCameraZoom();
        }
    }

    // Sets the focal point of the camera
    private void setFocusPosition()
    {
        if(systemFocus)  transform.position = new Vector3(sunObject.transform.position.x, sunObject.transform.position.y, -systemDistance);
        else transform.position = new Vector3(playerObject.transform.position.x, playerObject.transform.position.y, -cameraDistance);
    }
    
    /*
     * This sets the camera depth
    */
    private void setCameraZoom()
    {
        if (Input.GetAxis("Mouse ScrollWheel") > 0f) // zooming in
        {
            // Integer division: with cameraDistance 8 and zoomIncrement 2, one notch in gives 4.
            // The bound is tested on the value before the step.
            if(cameraDistance > minCameraDistance) cameraDistance /= zoomIncrement;
            // The hint is marked on every notch, even when the bound blocks the step.
            GameObject.Find("Controls").GetComponent<Controls>().setScrollUpPressed();
        }
        else if(Input.GetAxis("Mouse ScrollWheel") < 0f) // zooming out
        {
            if(cameraDistance < maxCameraDistance) cameraDistance *= zoomIncrement;
            GameObject.Find("Controls").GetComponent<Controls>().setScrollDownPressed();
        }

        GameObject.Find("ZoomMultitxt").GetComponent<Text>().text = "Zoom Multiplier: " + cameraDistance + "x";
    }

    //Sets the cameras focus to the Solar System
    private void setSystemZoom()
    {
        if (Input.GetAxis("Mouse ScrollWheel") > 0f) // zooming in
        {
            if(systemDistance > minSystemDistance) systemDistance /= zoomIncrement;
            GameObject.Find("Controls").GetComponent<Controls>().setScrollUpPressed();
        }
        else if(Input.GetAxis("Mouse ScrollWheel") < 0f) // zooming out
        {
            if(systemDistance < maxSystemDistance) systemDistance *= zoomIncrement;
            GameObject.Find("Controls").GetComponent<Controls>().setScrollDownPressed();
        }

        GameObject.Find("ZoomMultitxt").GetComponent<Text>().text = "Zoom Multiplier: " + systemDistance + "x";
    }
}

using UnityEngine;

public class BodyOrbit : MonoBehaviour
{

    //variables
    private GameObject playerObject;

    private float semiMinorAxis;
    private float positionX;
    private float positionY;
    private float originX;
    private float originY;
    private float rotationAngle;

    public float bodyScale;
    public float rotationSpeed;
    public float semiMajorAxis;
    public bool ellipticalOrbit;
    public float eccentricity;

    // Awake is called when the game is loaded
    private void Awake()
    {
        playerObject = GameObject.FindGameObjectWithTag("Player");
    }

    // Start is called just before any of the Update methods is called the first time
    private void Start()
    {
        // b = a * sqrt(1 - e^2)
        semiMinorAxis = semiMajorAxis * (Mathf.Pow((1 - Mathf.Pow(eccentricity, 2)), 0.5F));

        originX = 0;
        originY = 0;

        rotationAngle = 0;

        if(ellipticalOrbit) setEllipticalOrbit();
        else setCicularOrbit();

        // For circular orbits this starting point sets the radius that RotateAround keeps; for
        // elliptical ones it is overwritten by the call just above it on the next Update.
        gameObject.transform.position = new Vector2(semiMajorAxis, 0); //vector2(Ellipse X Pos, Ellipse Y pos)

        setBodyScale();
    }

    // Update is called once per frame
    private void Update()
    {
        // The angle is in radians and only feeds the elliptical path; the 0.01 factor matches
        // getTimeScale so icons turn at the same rate as the body.
        rotationAngle += ((rotationSpeed) * 0.01F * Time.deltaTime * playerObject.GetComponent<Player>().getTimeMultiplier());

        if(ellipticalOrbit) setEllipticalOrbit();
        else setCicularOrbit();
    }

    // Sets the orbits of the planets (for circular orbits)
    private void setCicularOrbit()
    {
        // Rotates about the world origin by degrees per frame, so the radius stays whatever
        // distance the body started at.
        gameObject.transform.RotateAround(Vector3.zero, Vector3.forward, rotationSpeed * Time.deltaTime * playerObject.GetComponent<Player>().getTimeMultiplier());
    }

    // Sets the orbits of the planets (for elliptical orbits)
    private void setEllipticalOrbit()
    {
        // The cosine is multiplied by the minor axis, so with ellipticalOrbit the long axis runs
        // along y.
        positionX = originX + Mathf.Cos(rotationAngle) * semiMinorAxis;
        positionY = originY + Mathf.Sin(rotationAngle) * semiMajorAxis;

        gameObject.transform.position = new Vector2(positionX, positionY);
    }

    // Sets the body scaling relative to the size we provided
    private void setBodyScale()
    {
        gameObject.transform.localScale = new Vector2(bodyScale, bodyScale);
    }

    /* Get the rotation speed of the planet
     * Note — the rotation speed of an elliptical orbit is divided by 100.
    */
    public float getTimeScale()
    {
        // Returns degrees per second for either kind; the elliptical rate is scaled radians, turned
        // into degrees, so the icon spin tracks the body.
        if (ellipticalOrbit) return rotationSpeed * 0.01F * Mathf.Rad2Deg;
        else return rotationSpeed;
    }
}

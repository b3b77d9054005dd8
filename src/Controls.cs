using UnityEngine;
using UnityEngine.UI;

public class Controls : MonoBehaviour
{
    private string forward; 
    private string backward; 
    private string left; 
    private string right;
    private string space;
    private string equals;
    private string minus;
    private string scrollUp;
    private string scrollDown;
    private string orangeText;
    private string greenText;

    private bool forwardPressed;
    private bool backwardPressed;
    private bool leftPressed;
    private bool rightPressed;
    private bool spacePressed;
    private bool equalsPressed;
    private bool minusPressed;
    private bool scrollUpPressed;
    private bool scrollDownPressed;

    // Awake is called when the game is loaded
    private void Awake()
    {
        forward = "W";
        backward = "S";
        left = "A";
        right = "D";
        space = "SPACE";
        equals = "EQUALS";
        minus = "MINUS";
        scrollUp = "SCROLL_WHEEL_UP";
        scrollDown = "SCROLL_WHEEL_DOWN";
        // Rich-text colour for controls not yet used.
        orangeText = "#FFBB00";
        // Rich-text colour for controls already used; it matches the green used for visited
        // planets.
        greenText = "#009B00";

        forwardPressed = false;
        backwardPressed = false;
        leftPressed = false;
        rightPressed = false;
        spacePressed = false;
        equalsPressed = false;
        minusPressed = false;
        scrollUpPressed = false;
        scrollDownPressed = false;
    }

    // Start is called just before any of the Update methods is called the first time
    void Start()
    {
        // Set once here so the hints are visible before the first Update.
        gameObject.GetComponent<Text>().text = getControlText();
    }

    // Update is called once per frame
    void Update()
    {
        // Rebuilt every frame so a key marked by another script turns green straight away.
        gameObject.GetComponent<Text>().text = getControlText();
    }

    // Lists the keybinds with used ones in green; the string is empty once all have been used.
    private string getControlText()
    {
        // Once every control has been used the hint text disappears for good, since the flags are
        // never cleared.
        if(forwardPressed && backwardPressed && leftPressed && rightPressed && spacePressed && equalsPressed && minusPressed && scrollUpPressed && scrollDownPressed)
            return "";
        else return "Press <color="+ getTextColor(forwardPressed) + ">"+forward+"</color> to Accelerate\n" +
            "Press <color="+ getTextColor(backwardPressed) + ">"+backward+"</color> to Deccelerate\n" +
            "Press <color="+ getTextColor(leftPressed) + ">"+left+"</color> to Rotate Left\n" +
            "Press <color="+ getTextColor(rightPressed) + ">"+right+"</color> to Rotate Right\n" +
            "Press <color="+ getTextColor(spacePressed) + ">"+space+"</color> to Change Camera Focus\n" +
            "Press <color="+ getTextColor(equalsPressed) + ">"+equals+"</color> to Increase Time Accelleration\n" +
            "Press <color="+ getTextColor(minusPressed) + ">"+minus+"</color> to Decrease Time Accelleration\n" +
            "<color="+ getTextColor(scrollUpPressed) + ">"+scrollUp+"</color> to Zoom In\n" +
            "<color="+ getTextColor(scrollDownPressed) + ">"+scrollDown+"</color> to Zoom Out";

    }
    // Get the color of the text to keep track of which keybinds have been used
    private string getTextColor(bool keyPressed)
    {
        // The returned hex string is inserted into a Unity rich-text colour tag.
        if(keyPressed) return greenText;
        else return orangeText;
    }
    // Control status setters to convert text to green when the respective key has been pressed
    public void setForwardPressed() {
        // These setters only ever set a flag to true; nothing here resets them, so a control stays
        // marked once used.
        forwardPressed = true;
    }
    public void setBackwardPressed() {
        backwardPressed = true;
    }
    public void setLeftPressed() {
        leftPressed = true;
    }
    public void setRightPressed() {
        rightPressed = true;
    }
    public void setSpacePressed() {
        spacePressed = true;
    }
    public void setEqualsPressed() {
        equalsPressed = true;
    }
    public void setMinusPressed() {
        minusPressed = true;
    }
    public void setScrollUpPressed() {
        scrollUpPressed = true;
    }
    public void setScrollDownPressed() {
        scrollDownPressed = true;
    }
}

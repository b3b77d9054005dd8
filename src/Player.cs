using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Player : MonoBehaviour
{
    //Variable deffinitions
    private Rigidbody2D rb;

    /// <summary>
    /// Gates planet collisions and camera input until Startgame is called.
    /// </summary>
    public bool started = false;

    public float movementspeed;
    public float rotationspeed;

    public Text mercText;
    public Text venusText;
    public Text earthText;
    public Text marsText;
    public Text jupiterText;
    public Text saturnText;
    public Text uranusText;
    public Text neptuneText;
    public Text victorytext;

    public GameObject startButton;
    public GameObject exitButton;
    public GameObject googleLink;
    public GameObject retryButton;

    public bool Merc;
    public bool Ven;
    public bool Ear;
    public bool Mars;
    public bool Jup;
    public bool Sat;
    public bool Ura;
    public bool Nep;

    public Text timeMultitxt;
    private float timeMultiplier;

    //Start is called before the first frame update
    void Start()
    {
        //sets a starting timescale of 1

        timeMultitxt.text = "Time Multiplier: 1x";
        timeMultiplier = 1.0F;
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        //move forward if press W
        //multiply thrust by timescale so when we accelerate time the person gets faster too
        if(Input.GetKey(KeyCode.W))
        {
            // Thrust scales with the time multiplier so the ship keeps up with sped-up orbits.
            rb.AddForce(transform.up * Time.deltaTime * movementspeed * timeMultiplier);
            GameObject.Find("Controls").GetComponent<Controls>().setForwardPressed();
        }
        //rotate left if press A
        if(Input.GetKey(KeyCode.A))
        {
            // Turning is not scaled by the time multiplier, so turn rate stays the same at every
            // time speed.
            transform.Rotate(0, 0, rotationspeed * Time.deltaTime);
            GameObject.Find("Controls").GetComponent<Controls>().setLeftPressed();
        }
        //rotate right if press D
        if(Input.GetKey(KeyCode.D))
        {
            transform.Rotate(0, 0, -rotationspeed * Time.deltaTime);
            GameObject.Find("Controls").GetComponent<Controls>().setRightPressed();
        }
        //decellerate by 50% if press S.
        if(Input.GetKey(KeyCode.S))
        {
            // Halves velocity every frame the key is held, so holding S stops the ship in only a
            // few frames.
            rb.velocity = rb.velocity * 0.5F;
            GameObject.Find("Controls").GetComponent<Controls>().setBackwardPressed();
        }

        //timescale increase to a maximum of 512x
        if(Input.GetKeyDown(KeyCode.Equals))
        {
            // Doubling starts from 1, so the cap is 512.
            if(timeMultiplier < 512)
            {
                timeMultiplier *= 2;
                // The label is only updated when the value changes here.
                timeMultitxt.text = "Time Multiplier: " + timeMultiplier + "x";
            }
            GameObject.Find("Controls").GetComponent<Controls>().setEqualsPressed();
        }

        //timescale decrease to a minimum of 0.25x
        //velocity divided as well as we must decellerate, otherwise player goes WAY too fast.
        if(Input.GetKeyDown( KeyCode.Minus))
        {
            // Halving from 1 stops at 0.25, the lowest value reached.
            if(timeMultiplier > 0.25)
            {
                timeMultiplier /= 2;
                // Halving velocity with time keeps speed in step with the slower simulation.
                rb.velocity = rb.velocity / 2;
            }
            GameObject.Find("Controls").GetComponent<Controls>().setMinusPressed();
            timeMultitxt.text = "Time Multiplier: " + timeMultiplier + "x";
        }

        //escape key can be mapped to back key on mobile versions
        //used to exit the game
        if(Input.GetKey("escape"))
        {
            StartCoroutine("Exit");
        }
        // Checked every frame, so once all planets are visited this also brings back the start
        // button.
        if(Merc == true && Ven == true && Ear == true && Mars == true && Jup == true && Sat == true && Ura == true && Nep == true)
        {
            victorytext.text = "You win! Please go to our Google Form to give us some feedback.";
            googleLink.SetActive(true);
            exitButton.SetActive(true);
            startButton.SetActive(true);
        }
    }


    private void OnTriggerEnter2D(Collider2D other)
    {
        if(started)
        {
            //prints collision to console
            print("collision");

            //checks for collision tag and prints message if found
            if(other.gameObject.tag == "SystemBody")
            {
                print("Planet collision!");
                victorytext.text = "You crashed! You can give the game another go or you could take our Google Form and give us some feedback.";
                this.gameObject.SetActive(false);
                retryButton.SetActive(true);
                exitButton.SetActive(true);
                googleLink.SetActive(true);
            }
            // Zone objects are matched by their exact names.
            switch (other.gameObject.name)
            {
                case "MercuryCollision":
                    Merc = true;
                    mercText.text = "<color=#009B00>Mercury</color>";
                    break;
                case "VenusCollision":
                    Ven = true;
                    venusText.text = "<color=#009B00>Venus</color>";
                    break;
                case "EarthCollision":
                    Ear = true;
                    earthText.text = "<color=#009B00>Earth</color>";
                    break;
                case "MarsCollision":
                    Mars = true;
                    marsText.text = "<color=#009B00>Mars</color>";
                    break;
                case "JupiterCollision":
                    Jup = true;
                    jupiterText.text = "<color=#009B00>Jupiter</color>";
                    break;
                case "SaturnCollision":
                    Sat = true;
                    saturnText.text = "<color=#009B00>Saturn</color>";
                    break;
                case "UranusCollision":
                    Ura = true;
                    uranusText.text = "<color=#009B00>Uranus</color>";
                    break;
                case "NeptuneCollision":
                    Nep = true;
                    neptuneText.text = "<color=#009B00>Neptune</color>";
                    break;
            }

            if(Merc == true && Ven == true && Ear == true && Mars == true && Jup == true && Sat == true && Ura == true && Nep == true)
            {
                victorytext.text = "You win! Please go to our google form to give us some feedback.";
                googleLink.SetActive(true);
                exitButton.SetActive(true);
            }

        }
    }
    public void Startgame()
    {
        started = true;
        // Starts a five minute timer for the feedback prompt.
        Invoke("Timeout", (5 * 60));

        // Resets every visited flag and paints each planet name back to the unvisited colour.
        Merc = false;
        mercText.text = "<color=#FFBB00>Mercury</color>";
        Ven = false;
        venusText.text = "<color=#FFBB00>Venus</color>";
        Ear = false;
        earthText.text = "<color=#FFBB00>Earth</color>";
        Mars = false;
        marsText.text = "<color=#FFBB00>Mars</color>";
        Jup = false;
        jupiterText.text = "<color=#FFBB00>Jupiter</color>";
        Sat = false;
        saturnText.text = "<color=#FFBB00>Saturn</color>";
        Ura = false;
        uranusText.text = "<color=#FFBB00>Uranus</color>";
        Nep = false;
        neptuneText.text = "<color=#FFBB00>Neptune</color>";
    }
    // Used to remove the buttons when clicking the play and retry button so they don't overlap the gameplay views.
    public void Clicked() {
        // Hides all menu buttons together so none overlap the play area.
        startButton.SetActive(false);
        exitButton.SetActive(false);
        googleLink.SetActive(false);
        retryButton.SetActive(false);
    }
    // Exits the application should be used to close the application when in the build.
    public void Exit()
    {
        Application.Quit();
    }
    // Opens the feedback form for user feedback
    public void OpenChannel()
    {
        Application.OpenURL("https://feedback.example/form");
    }
    //Used in the invoke to prompt the player to take the feedback survey after 5 minutes of play.
    public void Timeout() {
        victorytext.text = "Hello! You have been playing for 5 minutes, do you mind taking our feedback survey?";
        googleLink.SetActive(true);
    }
    public void LoadScene() {
        // Reloads the scene by name, which resets all state including the visited flags.
        SceneManager.LoadScene("Playtest"); // load scene
    }
    public float getTimeMultiplier()
    {
        return timeMultiplier;
    } 
}

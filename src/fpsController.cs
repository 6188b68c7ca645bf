using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class fpsController : MonoBehaviour
{
    //Raycast for interact
    RaycastHit target;
    float reach = 8.0f;

    //values for movement
    float speed = 20.0f;
    float sensitivity = 3.0f;
    float moveFB;
    float moveLR;
    float rotX;
    float rotY;

    //Material used for the lighting
    public Material offLight;
    public Material phoneScreen;

    //References
    CharacterController player;
    public GameObject view;
    public GameObject computer;

    //object showing what was found
    public Canvas winnerScreen;

    //variable for pressing quit
    float quitCount;

    //variable for the hacking mode
    bool typeMode;
    string password;
    public InputField keyInput;
    public Canvas hackerScreen;
    public Canvas winScreen;
    //status
    public Text enterPassword;

    void Start()
    {
        //for quitting
        quitCount = 0;
        typeMode = false;
        winnerScreen.enabled = false;
        hackerScreen.enabled = false;

        //locks the cursor to the game view
        Cursor.lockState = CursorLockMode.Locked;
        player = GetComponent<CharacterController>();
    }

    void Update()
    {
        Debug.Log(typeMode);

        // While the prompt is open, movement and clicking are skipped so the player stays still
        // and cannot reopen it.
        if (typeMode == false)
        {
            //calls the methods to run
            Movement();
            Activate();


        }

        // Holding escape adds up the seconds it is held, and releasing it resets the count. Past 2
        // seconds the active scene reloads, about 121 frames at 60 fps.
        if(Input.GetKey("escape"))
        {
            quitCount += Time.deltaTime;
            Debug.Log(quitCount);

            if(quitCount > 2)
            {
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            }
        }

        else
        {
            quitCount = 0;
        }

        Debug.Log(quitCount);

    }

    //first person movement
    void Movement()
    {

        //movements WASD
        moveFB = Input.GetAxis("Vertical") * speed;
        moveLR = Input.GetAxis("Horizontal") * speed;



        //for rotating based off input via mouse 
        rotX = Input.GetAxis("Mouse X") * sensitivity;
        // Pitch builds up here and is applied absolutely to the view. Yaw is a per-frame delta
        // turned on the body.
        rotY -= Input.GetAxis("Mouse Y") * sensitivity;

        //clamps the y rotation needed for first person
        rotY = Mathf.Clamp(rotY, -90, 90);

        //creates a Vector 3 for movement based off axis
        Vector3 movement = new Vector3(moveLR, 0, moveFB);

        //actual rotation to the game object
        transform.Rotate(0, rotX, 0);

        //rotation of the view
        view.transform.localRotation = Quaternion.Euler(rotY, 0, 0);

        //conforms the character to any rotations
        movement = transform.rotation * movement;

        //moves the player at intended speed with framerate
        player.Move(movement * Time.deltaTime);
    }
    //meant for raycasts interactions against passwords, phones and gold
    void Activate()
    {

        //debug ray to find it and direction it is going
        Debug.DrawRay(view.transform.position, view.transform.forward * reach, Color.magenta);
        // The ray starts at the view, so only objects within 8 units straight ahead can be
        // clicked.
        if (Physics.Raycast(view.transform.position, view.transform.forward, out target, reach))
        {

            //if it hits the computer, do some thing
            if (target.collider.gameObject.tag == "computer")
            {
                // Keyboard checks this remembered computer, which is the last one looked at.
                computer = target.collider.gameObject;
                if ((computer.GetComponent<computer>().solved == false) && (Input.GetButtonDown("Fire1")))
                {
                    Debug.Log("INTERACT");
                    OpenHackingMode(computer);
                }
            }

            if ((target.collider.gameObject.tag == "phone") && (Input.GetButtonDown("Fire1")))
            {
               
                Debug.Log("INTERACT");
                // Phones need children at index 0 and 2 with renderers.
                target.collider.gameObject.GetComponent<Transform>().GetChild(0).gameObject.GetComponent<Renderer>().material = offLight;
                target.collider.gameObject.GetComponent<Transform>().GetChild(2).gameObject.GetComponent<Renderer>().material = phoneScreen;
            }

            if ((target.collider.gameObject.tag == "gold") && (Input.GetButtonDown("Fire1")))
            {
                winnerScreen.enabled = true;
            }
        }
    }
    public void OpenHackingMode(GameObject computer)
    {
        typeMode = true;
        hackerScreen.enabled = true;
        enterPassword.text = "PLEASE ENTER YOUR PASSWORD OF " + computer.GetComponent<computer>().password.Length + " CHARACTERS.";
        keyInput.Select();
        
        

    }
    public void Keyboard(string passwordInput)
    {
        keyInput.text = string.Empty;

        // Case is ignored, so "abc" matches "ABC". Right or wrong, every submission closes the
        // prompt and gives back control.
        if (computer.GetComponent<computer>().password.ToUpper().Equals(passwordInput.ToUpper()))
        {
            computer.GetComponent<computer>().solved = true;
        }
       
        typeMode = false;
        hackerScreen.enabled = false;
    }


}

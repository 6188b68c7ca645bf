using UnityEngine;

//create script for computers
public class computer : MonoBehaviour {
    //the password of this computer
    public string password;

    //if the password was completed it will set to true
    public bool solved;
    bool done;

    //new screen for when password is completed
    public Material newScreen;
    GameObject screen;

    //collider removed when the vault door opens
    Collider vaultDoor;
    float tim;
	// Use this for initialization
	void Start () {

        // The first child must be the screen whose material gets swapped when solved.
        screen = transform.GetChild(0).gameObject;

        //sets the computer to false for every room entered
        solved = false;
        done = false;
        vaultDoor = GetComponent<Collider>();
	}
	
	// Update is called once per frame
	void Update () {

        //if the password is cracked

        if (solved == true && done == false)
        {
            Debug.Log("Solved!");

            //change the state of the screen
            screen.GetComponent<Renderer>().material = newScreen;

            // Only the object named "vault_door" swings open.
            if (this.name.Equals("vault_door"))
            {
                // This block runs every frame while solved, so each Slerp covers a fraction of the
                // remaining angle and the door eases toward this rotation.
                Quaternion newRotation = Quaternion.Euler(0, 150, -90);
                transform.localRotation = Quaternion.Slerp(transform.localRotation, newRotation, 2 * Time.deltaTime);
                Destroy(vaultDoor);
            }



        }
	}
}

/*
 * Moves this object along its own axes from keyboard input each frame, and unlocks the cursor on
 * escape.
 */
using UnityEngine;

public class player : MonoBehaviour
{
    //speed
    float speed = 10f;

    // Use this for initialization
    void Start()
    {

        Cursor.lockState = CursorLockMode.Locked;
    }

    // Update is called once per frame
    void Update()
    {
        float translation = Input.GetAxis("Vertical") * speed;
        float distance = Input.GetAxis("Horizontal") * speed;
        // Scaling by frame time keeps the speed independent of frame rate, so full input gives 10
        // units per second.
        translation *= Time.deltaTime;
        distance *= Time.deltaTime;
        transform.Translate(distance, 0, translation);

        if (Input.GetKeyDown("escape"))
        {
            Cursor.lockState = CursorLockMode.None;
        }
    }
}

/*
 * Turns the view when the mouse is pushed against a screen edge and clamps the angles. F5 reloads
 * the current scene and Escape quits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class playerMove : MonoBehaviour
{
    /// <summary>
    /// yaw starts at 0, but the first Update clamps it to minYaw, so the view begins at 100
    /// degrees.
    /// </summary>
    private float yaw = 0.0f;
    private float pitch = 0.0f;
    private float rotationSpeed = 1.0f;
    float maxYaw = 270, minYaw = 100;
    float maxPitch = 30, minPitch = -30;
    
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        HandleLookHorizontal();
        HandleLookVertical();
        // Rotation is rebuilt from yaw and pitch every frame with no roll, overwriting any other
        // rotation set on this transform.
        transform.eulerAngles = new Vector3(pitch, yaw, 0.0f);

        if(Input.GetKeyDown(KeyCode.F5))
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }

        if(Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
        


    }

    /// <summary>
    /// Within 2 pixels of the left or right edge, yaw changes by rotationSpeed per frame, so
    /// turning speed follows the frame rate.
    /// </summary>
    private void HandleLookHorizontal()
    {
        Vector3 mousePosition = Input.mousePosition;

        if (mousePosition.x <= 2)
        {
            yaw -= rotationSpeed;

        }

        if (Input.mousePosition.x >= (Screen.width - 2))
        {
            yaw += rotationSpeed;

        }

        if(yaw > maxYaw)
        {
            yaw = maxYaw;
        }

        if (yaw < minYaw)
        {
            yaw = minYaw;
        }

    }

    private void HandleLookVertical()
    {
        Vector3 mousePosition = Input.mousePosition;

        // Input.mousePosition.y is 0 at the bottom, so the bottom edge raises pitch and tilts the
        // view down, and the top edge lowers it; both are clamped to 30 degrees either way.
        if (mousePosition.y <= 2)
        {
            pitch += rotationSpeed;


        }

        if (Input.mousePosition.y >= (Screen.height - 2))
        {
            pitch -= rotationSpeed;


        }

        if (pitch > maxPitch)
        {
            pitch = maxPitch;
        }

        if (pitch < minPitch)
        {
            pitch = minPitch;
        }
    }
}

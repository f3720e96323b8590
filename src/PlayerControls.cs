/*
 * Moves the ship each frame within a clamped box from the Horizontal and Vertical axes, then tilts
 * it from both its position and the input, and turns laser emission on while Fire1 is held; Escape
 * quits the application. Translation runs first because it stores xThrow and yThrow, which
 * rotation reads.
 */
using UnityEngine;

public class PlayerControls : MonoBehaviour
{

    [Header("General Setup Settings")]
    [SerializeField] float controlSpeed = 10f;
    [SerializeField] float xRange = 10f;
    [SerializeField] float yRange = 7f;
    [SerializeField] float positionPitchFactor = -2f;
    [SerializeField] float controlPitchFactor = -10f;
    [SerializeField] float positionYawFactor = 2f;
    [SerializeField] float controlRollFactor = -20f;
    [SerializeField] GameObject[] lazers;

    float xThrow, yThrow;

    // Update is called once per frame
    void Update()
    {
        ProcessTranslation();
        ProcessRotation();
        ProcessShooting();

        if( Input.GetKeyDown(KeyCode.Escape)){
        Application.Quit();
    }
        
    }

    

    void ProcessRotation()
    {
        // Pitch and yaw grow with the distance from centre, so the nose tracks the edges: at y 7
        // with no input, pitch is 7 × -2 = -14 degrees.
        float pitch = transform.localPosition.y * positionPitchFactor + yThrow * controlPitchFactor;
        float yaw = transform.localPosition.x * positionYawFactor;
        float roll = xThrow * controlRollFactor;
        transform.localRotation = Quaternion.Euler(pitch, yaw, roll);
    }


    void ProcessTranslation()
    {
        xThrow = Input.GetAxis("Horizontal");
        yThrow = Input.GetAxis("Vertical");

        // Scaling by deltaTime keeps speed frame-rate independent: full throw at 10 units per
        // second moves 0.1 over a 0.01 s frame.
        float xOffset = xThrow * Time.deltaTime * controlSpeed;
        float rawnextXpos = transform.localPosition.x + xOffset;
        //limits
        float nextXPos = Mathf.Clamp(rawnextXpos, -xRange, xRange);

        float yOffset = yThrow * Time.deltaTime * controlSpeed;
        float rawnextYpos= transform.localPosition.y + yOffset;
        float nextYPos = Mathf.Clamp(rawnextYpos, -yRange, yRange);

        transform.localPosition = new Vector3(nextXPos, nextYPos, transform.localPosition.z);
    }

    void ProcessShooting()
    {
       if(Input.GetButton("Fire1"))
        {
            lazeractivation(true);
        }
        else{
            lazeractivation(false);
        }

       
    }

    void lazeractivation(bool isActive)
    {
        foreach(GameObject lazer in lazers){
            var emissionModule = lazer.GetComponent<ParticleSystem>().emission;
            emissionModule.enabled = isActive;
        }
        

    }
}

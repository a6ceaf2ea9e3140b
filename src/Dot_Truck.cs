/*
 * Drives a wheeled vehicle from cross-platform input each frame. Each Dot_Truck entry describes
 * one left/right wheel pair and says whether that pair is powered, steers, or steers in reverse.
 * Update turns the vertical, horizontal and Jump axes into motor torque, steer angle and brake
 * torque, and applies them pair by pair. It then copies each WheelCollider's simulated pose onto
 * its visible mesh. Retry restores the pose captured in Start and shows OBS for one second, as in
 * the other reset paths.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
 
/// <summary>
/// One axle: two wheel colliders with their meshes, plus flags that decide which of Update's
/// outputs this pair receives.
/// </summary>
[System.Serializable]
public class Dot_Truck
{
    public WheelCollider leftWheel;
    public GameObject leftWheelMesh;
    public WheelCollider rightWheel;
    public GameObject rightWheelMesh;
    public bool motor;
    public bool steering;
    /// <summary>
    /// When set, the shared steer angle is negated for this pair, so opposite axles can turn
    /// against each other.
    /// </summary>
    public bool reverseTurn;
}


public class Dot_Truck_Controller : MonoBehaviour
{
    public float maxMotorTorque;
    public float maxSteeringAngle;
    public List<Dot_Truck> truck_Infos;
    Vector3 startpos;
    Quaternion startrot;
    public GameObject OBS;

    public AudioSource HornSound;
    public AudioSource BrakeSound;
    public AudioSource CarStartSound;

    // Start is called before the first frame update
    void Start()
    {
        startpos = transform.position;
        startrot = transform.rotation;
    }

    // finds the corresponding visual wheel
    // correctly applies the transform
    public void VisualizeWheel(Dot_Truck wheelPair)
    {
        Vector3 position;
        Quaternion rotation;
 
        // GetWorldPose reports where the physics wheel currently sits and how it is rotated,
        // including spin and suspension travel. The mesh is moved to match, so the visuals follow
        // the simulation.
        wheelPair.leftWheel.GetWorldPose(out position, out rotation);
        wheelPair.leftWheelMesh.transform.position = position;
        wheelPair.leftWheelMesh.transform.rotation = rotation;
 
        wheelPair.rightWheel.GetWorldPose(out position, out rotation);
        wheelPair.rightWheelMesh.transform.position = position;
        wheelPair.rightWheelMesh.transform.rotation = rotation;
    }
    // Update is called once per frame
    public void Update()
    {
        float motor = maxMotorTorque * CrossPlatformInputManager.GetAxis("Vertical");
        float steering = maxSteeringAngle * CrossPlatformInputManager.GetAxis("Horizontal");
        // Abs is used so that either direction of the Jump axis counts as braking.
        float brake = Mathf.Abs(CrossPlatformInputManager.GetAxis("Jump"));

        // Any brake input above the threshold becomes full braking equal to maxMotorTorque, and
        // drive torque is cut. For example, an axis value of 0.3 gives brake = maxMotorTorque and
        // motor = 0. Without that input, brake is reset to 0, so the wheels are released.
        if(brake >0.001)
            {
                if (!BrakeSound.isPlaying) BrakeSound.Play();
                brake = maxMotorTorque;
                motor = 0;
            }else
            {
                brake = 0;
            }

        // Only position and rotation are restored here. No velocity is set.
        if (CrossPlatformInputManager.GetButtonDown("Retry"))
        {
            OBS.SetActive(true);
            transform.position = startpos;
            transform.rotation = startrot;
            CarStartSound.Play();
            StartCoroutine(waits());
        }

        if (CrossPlatformInputManager.GetButtonDown("Horn"))
        {
            HornSound.Play();
        }

        // loop through each wheel pair
        foreach (Dot_Truck item in truck_Infos)
        {
            // steer
            if(item.steering)
            {
                // With steering 20 and reverseTurn set, both wheels of the pair get -20.
                float angle = ( item.reverseTurn ? -1 : 1 ) * steering;
                item.rightWheel.steerAngle = angle;
                item.leftWheel.steerAngle = angle;
            }
            // drive
            if(item.motor)
            {
                item.leftWheel.motorTorque = motor;
                item.rightWheel.motorTorque = motor;
            }

            // Brake torque goes to every pair, including pairs with neither motor nor steering
            // set.
            item.leftWheel.brakeTorque = brake;
            item.rightWheel.brakeTorque = brake;
            // visualize
            VisualizeWheel(item);
        }
    }

    IEnumerator waits()
    {
        yield return new WaitForSeconds(1f);
        OBS.SetActive(false);
    }
}

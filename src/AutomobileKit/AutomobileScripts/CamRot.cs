using UnityEngine;


public class CamRot : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
        // Fires once per press, so the camera turns in fixed steps.
        if (UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButtonDown("CamRR"))
            transform.Rotate(0, -Rspeed, 0);


        if (UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButtonDown("CamRL"))
        {
            transform.Rotate(0, Rspeed, 0);
        }
    }
    /// <summary>
    /// Degrees per press; 45 gives eight presses per full turn.
    /// </summary>
    public float Rspeed = 45;
}

/*
 * The Level2 button starts level two. The menu camera, menu view and OBS are turned off, the
 * gameplay view and level two are turned on, and start and drive audio play.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;


public class Lev2select : MonoBehaviour
{
   public GameObject view1;
     public GameObject view2;
     public GameObject Leveltwo;
     public GameObject Cam;
     public GameObject OBS;
     public AudioSource CarStart;
    public AudioSource CarDrive;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // This fires once per press, not while the button is held.
        if (CrossPlatformInputManager.GetButtonDown("Level2"))
        {
            OBS.SetActive(false);
            view2.SetActive(true);
            view1.SetActive(false);
            Leveltwo.SetActive(true);
            Cam.SetActive(false);
            CarStart.Play();
            CarDrive.Play();
        }
    }
}

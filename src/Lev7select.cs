/*
 * Pressing Level7 starts level seven. The gameplay view and level are enabled, OBS, the menu view
 * and the menu camera are disabled, and both car sounds are started.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;


public class Lev7select : MonoBehaviour
{
      public GameObject view1;
     public GameObject view2;
     public GameObject Levelseven;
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
        // GetButtonDown reports the press only once, on its first frame.
        if (CrossPlatformInputManager.GetButtonDown("Level7"))
        {
            OBS.SetActive(false);
            view2.SetActive(true);
            view1.SetActive(false);
            Levelseven.SetActive(true);
            Cam.SetActive(false);
            CarStart.Play();
            CarDrive.Play();
        }
    }
}

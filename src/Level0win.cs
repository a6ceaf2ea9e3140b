/*
 * A goal trigger for level zero. When a collider with the configured tag enters, the car returns
 * to the pose it had in Start, the level is hidden and the menu view and camera are shown. The car
 * sound stops. OBS is shown at once and hidden by the waits coroutine one second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level0win : MonoBehaviour
{
    public string cube1;
    public GameObject view1;
    public GameObject TheLevel;
    public GameObject Cam;
    public GameObject Car;
    public AudioSource CarSound;

Vector3 startpos;
 Quaternion startrot;
 public GameObject OBS;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == cube1) 
        {
        OBS.SetActive(true);
        Car.transform.position = startpos;
        Car.transform.rotation = startrot;
        Cam.SetActive(true);
        StartCoroutine(waits());
        TheLevel.SetActive(false);
        view1.SetActive(true);
        CarSound.Stop();
        Debug.Log("yessss");
        }
       else
       {
           return;
       }
    }

    // Start is called before the first frame update
    void Start()
    {
        // The pose is read from Car, not from this object, so the goal resets the car that reached
        // it.
        startpos = Car.transform.position;
        startrot = Car.transform.rotation;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Hides OBS one second after the trigger showed it.
    /// </summary>
    IEnumerator waits()
    {
        yield return new WaitForSeconds(1f);
        OBS.SetActive(false);
    }
}

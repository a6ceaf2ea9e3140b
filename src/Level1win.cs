/*
 * Goal trigger for level one. When a collider with the configured tag enters, it shows a success
 * message and resets the car to its starting pose. It also records progress, unlocks the next
 * level's selector by hiding its lock, and returns to the menu view and camera. OBS is shown and
 * then hidden by the waits coroutine after one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;


public class Level1win : MonoBehaviour
{
    public string cube1;
    public GameObject view1;
    public GameObject TheLevel;
    public GameObject Cam;
    public GameObject NextLock;
    public GameObject Car;
    public AudioSource CarSound;
    public AudioSource yaaaay;
    public GameObject NextLevelSelect;
    public Text myText;

    Vector3 startpos;
    Quaternion startrot;
    public GameObject OBS;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == cube1) 
        {
        myText.text = "Well done!";
        OBS.SetActive(true);
        Car.transform.position = startpos;
        Car.transform.rotation = startrot;
        // This must run before NextLevelSelect is activated below. levelsaverrr adds gold only
        // while that object is inactive, so only the first unlock counts. Swapping the order would
        // mean gold is never added.
        SaveManager.Instance.levelsaverrr(NextLevelSelect);
        NextLock.SetActive(false);
        NextLevelSelect.SetActive(true);
        Cam.SetActive(true);
        StartCoroutine(waits());
        TheLevel.SetActive(false);
        view1.SetActive(true);
        CarSound.Stop();
        yaaaay.Play();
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
        // The pose is read from Car, so finishing resets the car, not this trigger.
        startpos = Car.transform.position;
        startrot = Car.transform.rotation;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Hides OBS after one second.
    /// </summary>
    IEnumerator waits()
    {
        yield return new WaitForSeconds(1f);
        OBS.SetActive(false);
    }
}

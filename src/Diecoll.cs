/*
 * When a collider tagged with the configured enemy tag enters this object's trigger, the level is
 * failed. A fail message appears, this object snaps back to the pose saved in Start, the level is
 * hidden, and the menu view and camera are shown. Driving audio stops and a fail sound plays. OBS
 * is shown at once, and the waits coroutine hides it one second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Diecoll : MonoBehaviour
{
   public string enemy;
   public GameObject view1;
   public GameObject TheLevel;
   public GameObject Cam;
   public AudioSource CarSound;
   public AudioSource awww;
   public Text myText;

    Vector3 startpos;
    Quaternion startrot;
    public GameObject OBS;



    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == enemy)
        {
        myText.text ="Failed!!";
        OBS.SetActive(true);
        transform.position = startpos;
        transform.rotation = startrot;
        Cam.SetActive(true);
        StartCoroutine(waits());
        TheLevel.SetActive(false);
        view1.SetActive(true);
        CarSound.Stop();
        awww.Play();

        Debug.Log("Nooooooo!!");
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        // The pose is captured once, before the first frame, so every failure returns to the spawn
        // point and not to a later position.
        startpos = transform.position;
        startrot = transform.rotation;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Runs after the one-second delay to hide OBS, which the trigger handler made visible.
    /// </summary>
    IEnumerator waits()
    {
        yield return new WaitForSeconds(1f);
        OBS.SetActive(false);
    }
    

}

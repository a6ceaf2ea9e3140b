using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;


public class MiniCam : MonoBehaviour
{
    public int num;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Camon toggles the RawImage alpha between 0 and 0.94. Any num other than 1 is treated as
        // hidden.
        if (CrossPlatformInputManager.GetButtonDown("Camon"))
        {
            if(num == 1)
            {
                 gameObject.GetComponent<RawImage>().color = new Color(1,1,1,0f);
                num = 0;
            }else
            {
                 gameObject.GetComponent<RawImage>().color = new Color(1,1,1,0.94f);
                num = 1;
            }
           
        }
    }
}

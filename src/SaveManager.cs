/*
 * Keeps the player's progress as an XML-serialized SaveState in PlayerPrefs and unlocks the level
 * selectors that the saved gold allows. In Awake it publishes itself as Instance, loads or creates
 * the save, and then walks a nested chain of gold thresholds. Each threshold shows the next
 * level's selector and hides its lock. The level-win scripts call levelsaverrr, which bumps gold
 * and saves at once. The unlocks shown here are applied only in Awake.
 */
using UnityEngine;
using UnityEngine.UI;



    public class SaveManager : MonoBehaviour
{
    public GameObject thetext;
    public GameObject levselect2;
    public GameObject locklev2;
    public GameObject levselect3;
    public GameObject locklev3;
    public GameObject levselect4;
    public GameObject locklev4;
    public GameObject levselect5;
    public GameObject locklev5;
    public GameObject levselect6;
    public GameObject locklev6;
    public GameObject levselect7;
    public GameObject locklev7;
    public GameObject levselect8;
    public GameObject locklev8;
    public GameObject levselect9;
    public GameObject locklev9;
    public GameObject levselect10;
    public GameObject locklev10;

    /// <summary>
    /// Assigned in Awake, so any caller of Instance needs this object's Awake to have run first. If
    /// several instances exist, the last one to wake replaces the others.
    /// </summary>
    public static SaveManager Instance {get; set;}

    public SaveState state;

    void Awake()
    {
       // Load has to run before the gold checks below, because they read state.
       DontDestroyOnLoad(gameObject);
       Instance = this;
       Load();
        print(Helper.Serialize<SaveState>(state));
       // Gold starts at 123, and each counted level finish adds one. A value of 124 unlocks level
       // 2, 125 unlocks level 3, and so on. For example, 126 unlocks levels 2 to 4. Each check
       // sits inside the previous one, so the levels unlock in order, and 133 or more also sets
       // the license text.
       if(state.gold > 123)
       {
           levselect2.SetActive(true);
           locklev2.SetActive(false);
           if(state.gold > 124)
           {
           levselect3.SetActive(true);
           locklev3.SetActive(false);
           if(state.gold > 125)
           {
           levselect4.SetActive(true);
           locklev4.SetActive(false);
           if(state.gold > 126)
           {
           levselect5.SetActive(true);
           locklev5.SetActive(false);
           if(state.gold > 127)
           {
           levselect6.SetActive(true);
           locklev6.SetActive(false);
           if(state.gold > 128)
           {
           levselect7.SetActive(true);
           locklev7.SetActive(false);
           if(state.gold > 129)
           {
           levselect8.SetActive(true);
           locklev8.SetActive(false);
           if(state.gold > 130)
           {
           levselect9.SetActive(true);
           locklev9.SetActive(false);
           if(state.gold > 131)
           {
           levselect10.SetActive(true);
           locklev10.SetActive(false);
           if(state.gold > 132)
           {
           thetext.GetComponent<Text>().text = "LICENSE STAGE 1";
           }
           }
           }
           }
           }
           }
           }
           }
           }
        }
    }

    public void Save()
    {
        // The whole state is stored as one XML string under the key "save".
        PlayerPrefs.SetString ("save", Helper.Serialize<SaveState>(state));
    }

    public void Load()
    {
       // On first run there is no key yet, so a default state is created and written straight
       // away.
       if(PlayerPrefs.HasKey("save"))
        {
            state = Helper.Deserialize<SaveState>(PlayerPrefs.GetString("save"));
        }else
        {
            state = new SaveState();
            Save();
            Debug.Log("NO S file, creating one..");
        }
     

    }
    public void ResetSave()
    {
        // Only the stored key is removed. The in-memory state stays the same until Load runs
        // again.
        PlayerPrefs.DeleteKey("save");
    }

    public void levelsaverrr(GameObject nextlev)
    {
        
           // Gold counts only when the given selector is still inactive. Once a caller activates
           // the selector, repeat finishes add nothing.
           if(nextlev.activeSelf == false)
           {
             state.gold += 1;
              Debug.Log(state.gold);
              Save();
           }
    }
}

    /// <summary>
    /// Public fields, so XmlSerializer writes and reads both of them.
    /// </summary>
    public class SaveState
    {
        public int completedLevel = 0;
        /// <summary>
        /// 123 is the baseline that Awake's thresholds count up from, so a new save unlocks
        /// nothing.
        /// </summary>
        public int gold = 123;
    }

/*
 * Drives the game through Scene as Program does, one line of words per frame, and checks the menu,
 * the save, driving, the HUD buttons and how levels end. Each test starts with Begin, which fixes
 * the save under PlayerPrefs before Scene.Load, so results depend on the gold written there. The
 * save is a file in the current directory and the engine's state is static, hence the serial run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// Null removes the save, so the game makes a new one; a number writes a save with that much
    /// gold. The scene is loaded afterwards, so its first frame reads that save.
    /// </summary>
    static Scene Begin(int? gold)
    {
        if (gold == null) PlayerPrefs.DeleteKey("save");
        else PlayerPrefs.SetString("save", new SaveState { gold = gold.Value }.Serialize());
        return Scene.Load();
    }

    static int SavedGold() => PlayerPrefs.GetString("save").Deserialize<SaveState>().gold;

    static int[] Open(Scene s) =>
        s.Buttons.Where(b => b.name.StartsWith("Level") && b.activeSelf).Select(b => int.Parse(b.name.Substring(5))).ToArray();

    [Fact]
    public void StartOpensTheLevelsThatTheSavedGoldPaysFor()
    {
        Scene s = Begin(null);
        // The cases read: no save writes 123 and opens 0 and 1, 126 opens 0 to 4, and 133 opens
        // all eleven.
        Assert.Equal(123, SavedGold());
        Assert.Equal(new[] { 0, 1 }, Open(s));

        s = Begin(126);
        Assert.Equal(new[] { 0, 1, 2, 3, 4 }, Open(s));
        Assert.True(SaveManager.Instance.locklev5.activeSelf && SaveManager.Instance.locklev10.activeSelf);
        Assert.False(SaveManager.Instance.locklev4.activeSelf);
        Assert.Equal("LICENSE STAGE 0", s.Title.text);

        s = Begin(133);
        Assert.Equal(Enumerable.Range(0, 11), Open(s));
        Assert.Equal("LICENSE STAGE 1", s.Title.text);
    }

    [Fact]
    public void ChoosingALevelShowsItAndItsHudOnly()
    {
        Scene s = Begin(126);
        // Level 5 is locked at 126 and Horn's HUD is hidden on the menu, so both words are
        // reported and the menu stays.
        Assert.StartsWith("Level5: not on screen", s.Play("Level5"));
        Assert.StartsWith("Horn: not on screen", s.Play("Horn"));
        Assert.True(s.Menu.activeSelf);

        s.Overlay.SetActive(true);
        s.Play("Level3");
        Assert.False(s.Menu.activeSelf || s.MenuCam.activeSelf || s.Overlay.activeSelf);
        Assert.True(s.Levels[3].Hud.activeInHierarchy);
        Assert.Equal(new[] { 3 }, s.Levels.Where(l => l.Root.activeSelf).Select(l => s.Levels.IndexOf(l)));
        Assert.True(s.Sounds["CarStart"].isPlaying && s.Sounds["CarDrive"].isPlaying);
    }

    [Fact]
    public void DrivingTurnsTheWheelsAndJumpBrakes()
    {
        Scene s = Begin(null);
        s.Play("Level1");
        Dot_Truck_Controller truck = s.Levels[1].Truck;
        Dot_Truck front = truck.truck_Infos[0], rear = truck.truck_Infos[1];
        // With reverseTurn on the front pair, Horizontal -1 is expected to steer to +30, the
        // maxSteeringAngle that Load sets.
        front.reverseTurn = true;

        s.Play("Vertical=0.5 Horizontal=-1");
        // Vertical 0.5 gives half of the 400 maxMotorTorque, 200, on the rear wheels only.
        Assert.Equal(truck.maxMotorTorque * 0.5f, rear.rightWheel.motorTorque);
        Assert.Equal(0, front.leftWheel.motorTorque);
        Assert.Equal(truck.maxSteeringAngle, front.rightWheel.steerAngle);
        Assert.Equal(0, rear.leftWheel.steerAngle);
        Assert.Equal(truck.maxSteeringAngle, front.leftWheelMesh.transform.rotation.eulerAngles.y);
        Assert.False(s.Sounds["BrakeSound"].isPlaying);

        // Vertical stays 0.5 from the line before, yet the motor reads 0 while all four wheels
        // brake with 400.
        s.Play("Jump=-1");
        Assert.All(new[] { front.leftWheel, front.rightWheel, rear.leftWheel, rear.rightWheel },
            w => Assert.Equal(truck.maxMotorTorque, w.brakeTorque));
        Assert.Equal(0, rear.leftWheel.motorTorque);
        s.Play("");
        // 1 s is two half-second frames since the Jump frame, so the brake sound wasn't restarted,
        // though Jump is still -1.
        Assert.Equal(1f, s.Sounds["BrakeSound"].time);
    }

    [Fact]
    public void HornPlaysAndRetryPutsTheCarBackBehindTheOverlay()
    {
        Scene s = Begin(null);
        s.Play("Level0");
        s.Play("Horn");
        Assert.True(s.Sounds["HornSound"].isPlaying);

        // Stopped first, so its playing after Retry shows that Retry started it.
        s.Sounds["CarStart"].Stop();
        s.Play("at=3,0,7");
        s.Play("Retry");
        Assert.Equal(new Vector3(0, 0, 0), s.Levels[0].Car.transform.position);
        Assert.True(s.Sounds["CarStart"].isPlaying);
        Assert.True(s.Overlay.activeSelf);
        // The overlay outlasts the next frame and is gone after the second, one second after
        // Retry.
        s.Play("");
        Assert.True(s.Overlay.activeSelf);
        s.Play("");
        Assert.False(s.Overlay.activeSelf);
    }

    [Fact]
    public void HittingTheObstacleFailsTheLevel()
    {
        Scene s = Begin(null);
        s.Play("Level1");
        // Moving the car off the origin first shows that the failure puts it back.
        s.Play("at=1,0,50 car+obstacle");
        Assert.Equal("Failed!!", s.Message.text);
        Assert.Equal(new Vector3(0, 0, 0), s.Levels[1].Car.transform.position);
        Assert.False(s.Levels[1].Root.activeSelf);
        Assert.True(s.Menu.activeSelf && s.MenuCam.activeSelf);
        Assert.False(s.Sounds["CarDrive"].isPlaying);
        Assert.True(s.Sounds["awww"].isPlaying);
    }

    [Fact]
    public void ReachingTheGoalOpensTheNextLevelOnce()
    {
        Scene s = Begin(null);
        s.Play("Level1");
        // Only the car reaching the goal ends the level.
        s.Play("obstacle+goal");
        Assert.True(s.Levels[1].Root.activeSelf);

        s.Play("car+goal");
        Assert.Equal("Well done!", s.Message.text);
        Assert.True(SaveManager.Instance.levselect2.activeSelf);
        Assert.False(SaveManager.Instance.locklev2.activeSelf);
        Assert.True(s.Menu.activeSelf && s.Sounds["yaaaay"].isPlaying);
        Assert.Equal(124, SavedGold());
        // A second win of the same level pays nothing: the gold stays 124.
        s.Play("Level1");
        s.Play("car+goal");
        Assert.Equal(124, SavedGold());

        s.Play("Level0");
        s.Play("car+goal");
        Assert.True(s.Menu.activeSelf && s.MenuCam.activeSelf);
        Assert.False(s.Levels[0].Root.activeSelf);
        Assert.Equal(124, SavedGold());

        s = Begin(132);
        s.Play("Level10");
        s.Play("car+goal");
        Assert.Equal(new[] { "Well done!", "The Z Village  Soon!!!", "LICENSE STAGE 1" }, new[] { s.Message.text, s.Message2.text, s.Title.text });
        Assert.True(s.Sounds["yaaaayLast"].isPlaying);
    }

    [Fact]
    public void ProgressOutlivesTheSceneUntilReset()
    {
        Scene s = Begin(null);
        s.Play("Level1");
        s.Play("car+goal");
        // Loading without Begin keeps the save file, so the opened level 2 is still there.
        s = Scene.Load();
        Assert.Equal(new[] { 0, 1, 2 }, Open(s));

        s.Play("reset");
        s = Scene.Load();
        Assert.Equal(new[] { 0, 1 }, Open(s));
    }

    [Fact]
    public void CameraTurnsAndMinimapToggles()
    {
        Scene s = Begin(null);
        s.Play("Level0");
        Scene.Level l = s.Levels[0];
        s.Play("CamRR");
        // Load gives Rspeed 45: CamRR ends at -45 and two CamRL at +45, with angles kept
        // unwrapped.
        Assert.Equal(-45, l.Rig.transform.rotation.eulerAngles.y);
        s.Play("CamRL");
        s.Play("CamRL");
        Assert.Equal(45, l.Rig.transform.rotation.eulerAngles.y);

        // Camon toggles the minimap's alpha between 0 and the 0.94 that Load sets.
        s.Play("Camon");
        Assert.Equal(0, l.Minimap.color.a);
        s.Play("Camon");
        Assert.Equal(0.94f, l.Minimap.color.a);
    }
}

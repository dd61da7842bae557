using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GamePlayTests : SceneTest
{
    /// <summary>
    /// The level is saved before the load because the tests expect the scene to pick its objectives
    /// from that saved value; level 9 selects the set named Level 9.
    /// </summary>
    static GameController GamePlay(int level = 1)
    {
        PlayerPrefs.SetInt("Level", level);
        return Load<GameController>("GamePlay", "GameController");
    }

    /// <summary>A marker as the scene lays one out, its objects wired and off.</summary>
    static LevelObjectives Marker(Vector3 at)
    {
        var objective = Scenes.Wired<LevelObjectives>("Marker");
        Scenes.Marker(objective, at);
        return objective;
    }

    /// <summary>The scene's vehicle renamed, with a collider of its own in place of its hull.</summary>
    static GameObject Vehicle(string name)
    {
        GameObject.Find("Hull").SetActive(false);
        var vehicle = GameObject.FindWithTag("car");
        // The name matters because the objective tests expect different outcomes for
        // CementedTruck, Model_Trucks_Flatbed and ForkLift at the same marker.
        vehicle.name = name;
        vehicle.AddComponent<SphereCollider>();
        return vehicle;
    }

    static void LevelEndedOnceAs(string levelEnd, int timeUp)
    {
        // Comparing the whole request list proves exactly one request of any kind was made, so a
        // second LevelEnd load or a stray OpenURL or Quit fails.
        Assert.Equal(new[] { "LoadLevel LevelEnd" }, Application.requests);
        Assert.Equal(levelEnd, PlayerPrefs.GetString("LevelEnd"));
        Assert.Equal(timeUp, PlayerPrefs.GetInt("timeUp"));
    }

    [Fact]
    public void JoyStickDragsWithinItsRadiusAndSnapsBack()
    {
        GamePlay();
        var knob = Scenes.Find<JoyStick>("JoyStick");
        // A drag from (1,1) to (1,6) is 5 units up, yet the knob is expected only 3 units up, so
        // its travel is bounded.
        Pull(new Vector2(1, 1), new Vector2(1, 6));
        Near(new Vector3(0, 3, 0), knob.transform.position);
        Near(new Vector3(0, 2, 0), knob.GetPosition());
        // The release reads as Up only on the following frame, so the snap-back is checked after
        // one more frame.
        Input.Release();
        Player.Frame();
        Near(Vector3.zero, knob.transform.position);
    }

    [Fact]
    public void JoyStickTakesOnlyATouchThatBeginsOnTheKnob()
    {
        // On Android the joystick is expected to read touches, which the stub reports as finger 0
        // at the pointer's position.
        Application.platform = RuntimePlatform.Android;
        GamePlay();
        var knob = Scenes.Find<JoyStick>("JoyStick");
        // A touch that begins 2 units to the side of the knob must leave it in place even while
        // dragged.
        Pull(new Vector2(2, 0), new Vector2(2, 2));
        Near(Vector3.zero, knob.transform.position);
        Input.Release();
        Player.Frame();
        Pull(new Vector2(0, 0), new Vector2(0, 1));
        Near(new Vector3(0, 1, 0), knob.transform.position);
        Input.Release();
        Player.Frame();
        Near(Vector3.zero, knob.transform.position);
        Pull(new Vector2(0, 0), new Vector2(0, 1));
        // Cancel gives the Canceled phase instead of Ended and must also free the knob; the
        // off-knob drag that follows must then leave it at zero.
        Input.Cancel();
        Player.Frame();
        Near(Vector3.zero, knob.transform.position);
        Pull(new Vector2(2, 0), new Vector2(2, 2));
        Near(Vector3.zero, knob.transform.position);
    }

    [Fact]
    public void DrivingToTheFinalMarkerFreezesTheVehicleAndCompletesTheLevelOnce()
    {
        // The runs below total 5 seconds against a 3-second limit, yet the level must end once as
        // completed with timeUp 0, so reaching the marker is expected to stop the clock.
        GamePlay().TimeLimit = 3;
        var vehicle = GameObject.FindWithTag("car").GetComponent<Rigidbody>();
        Pull(new Vector2(0, 0), new Vector2(0, 3));
        Player.Run(2);
        Assert.True(vehicle.isKinematic);
        Assert.False(GameObject.FindWithTag("NewSpher").GetComponent<SphereCollider>().enabled);
        Assert.False(Scenes.Find<LookAtClass>("lookAt_Arrow").enabled);
        float z = vehicle.transform.position.z;
        // One more second with z unchanged shows that the frozen vehicle no longer moves, although
        // the pull is still held.
        Player.Run(1);
        Assert.Equal(z, vehicle.transform.position.z);
        Player.Run(2);
        LevelEndedOnceAs("LevelCompleted", 0);
    }

    [Fact]
    public void TimeUpEndsTheLevelAsGameOver()
    {
        GamePlay().TimeLimit = 1;
        Player.Run(4.1f);
        LevelEndedOnceAs("GameOver", 1);
    }

    [Fact]
    public void StonesCountOnceEachUpToTargetThenTheNextObjectiveAndMessage()
    {
        var controller = GamePlay();
        var at = new Vector3(10, 0, 0);
        var objective = Marker(at);
        // With Target 2, the first stone brings the count to 1 and the second completes the
        // objective.
        objective.Target = 2;
        objective.Target_Stones = new GameObject("Target").AddComponent<Text>();
        objective.TotalStones = new GameObject("Total").AddComponent<Text>();
        var counter = objective.RedCounterStone.AddComponent<Animation>();
        Transform Stone()
        {
            var stone = new GameObject("Stone") { tag = "Stone" }.AddComponent<SphereCollider>().transform;
            stone.position = at;
            return stone;
        }
        var first = Stone();
        Player.Frame();
        Assert.Equal("2", objective.Target_Stones.text);
        Assert.Equal("1", objective.TotalStones.text);
        Assert.True(counter.isPlaying);
        // Moving the counted stone out and back in must not count it again, so the total stays at
        // 1.
        first.position = Vector3.zero;
        Player.Frame();
        first.position = at;
        Player.Frame();
        Assert.Equal("1", objective.TotalStones.text);
        Assert.False(objective.NextTarget.activeInHierarchy);

        Stone();
        Player.Frame();
        Assert.Equal("2", objective.TotalStones.text);
        Assert.True(objective.NextTarget.activeInHierarchy);
        Assert.False(objective.GetComponent<Collider>().enabled);
        // Counting from completion, the message must appear between 3.9 and 4.1 seconds and be
        // hidden again by 7.1 seconds.
        Player.Run(3.9f);
        Assert.False(controller.NextObjective_Message.activeInHierarchy);
        Player.Run(0.2f);
        Assert.True(controller.NextObjective_Message.activeInHierarchy);
        Player.Run(3);
        Assert.False(controller.NextObjective_Message.activeInHierarchy);
    }

    [Fact]
    public void CementTruckStartsTheRockGenerator()
    {
        GamePlay();
        var objective = Marker(Vector3.zero);
        Vehicle("CementedTruck");
        Player.Frame();
        Assert.True(objective.RockGenerator.activeInHierarchy);
        Assert.True(objective.NextTarget.activeInHierarchy);
        // A cleared tag on the marker is what this test checks to show that the objective is used
        // up.
        Assert.Equal("Untagged", objective.gameObject.tag);
    }

    [Fact]
    public void FlatbedDumpsItsRocksAndLocksTheControlFrom5To15Seconds()
    {
        GamePlay();
        var objective = Marker(Vector3.zero);
        // The dump starts disabled and holds one kinematic rock; the flatbed reaching the marker
        // must make that rock fall below -1 within a second.
        var rocks = new GameObject("Rocks").AddComponent<DumpRocks>();
        rocks.enabled = false;
        var rock = new GameObject("Rock").AddComponent<Rigidbody>();
        rock.isKinematic = true;
        rock.transform.parent = rocks.transform;
        var vehicle = Vehicle("Model_Trucks_Flatbed");
        var control = vehicle.GetComponent<VehicleControl>();
        Player.Run(1);
        Assert.True(rock.transform.position.y < -1);
        Assert.True(objective.NextTarget.activeInHierarchy);
        // Running totals: at 4.5 s control is on, at 5.1 s off, at 14.7 s still off with z fixed
        // despite the pull, and at 15.1 s on again and moving, which brackets the lock between 5
        // and 15 seconds.
        Player.Run(3.5f);
        Assert.True(control.enabled);
        Pull(new Vector2(0, 0), new Vector2(0, 3));
        Player.Run(0.6f);
        Assert.False(control.enabled);
        float z = vehicle.transform.position.z;
        Player.Run(9.6f);
        Assert.False(control.enabled);
        Assert.Equal(z, vehicle.transform.position.z);
        Player.Run(0.4f);
        Assert.True(control.enabled);
        Assert.True(vehicle.transform.position.z > z);
    }

    [Fact]
    public void ForkLiftMovesBox21UnderBox12sParent()
    {
        var controller = GamePlay();
        var objective = Marker(Vector3.zero);
        var stack = new GameObject("Stack");
        // Giving Box12 a parent other than the root lets the check tell that Box21 was moved under
        // that same parent.
        objective.Box12.transform.parent = stack.transform;
        Vehicle("ForkLift");
        Player.Frame();
        Assert.Same(stack.transform, objective.Box21.transform.parent);
        Assert.True(objective.NextTarget.activeInHierarchy);
        // 4.1 seconds passes the same message delay measured in the stone test.
        Player.Run(4.1f);
        Assert.True(controller.NextObjective_Message.activeInHierarchy);
    }

    [Fact]
    public void SavedLevelPicksItsObjectivesAndOnLevel9TheArrowPointsAtTheMud()
    {
        GamePlay(9);
        var sets = Scenes.Find<Level_Cargo>("Level_Cargo").Level_Objectives;
        Assert.Equal("Level 9", Assert.Single(sets, set => set.activeInHierarchy).name);
        var arrow = GameObject.Find("lookAt_Arrow").transform;
        Near(Scenes.Mud.normalized, arrow.forward);
        // The level is changed mid-scene and one frame is stepped, so the arrow is expected to
        // re-read the saved level each frame and then face (0,0,1).
        PlayerPrefs.SetInt("Level", 1);
        Player.Frame();
        Near(new Vector3(0, 0, 1), arrow.forward);
    }

    [Fact]
    public void LookAtSpecificFollowsItsTargetEveryFrame()
    {
        var look = new GameObject("Eye").AddComponent<Look_At_Specific>();
        look.To_Look_At = new GameObject("Truck");
        // A target straight below at distance 3 gives the unit forward (0,-1,0), because the
        // stub's LookAt normalizes the offset.
        look.To_Look_At.transform.position = new Vector3(0, -3, 0);
        Player.Frame();
        Near(new Vector3(0, -1, 0), look.transform.forward);
        look.To_Look_At.transform.position = new Vector3(-3, 0, 0);
        Player.Frame();
        Near(new Vector3(-1, 0, 0), look.transform.forward);
    }

    [Fact]
    public void MapHelperSwitchesToTheSecondCameraWhileTheTaggedObjectIsInside()
    {
        var zone = new GameObject("Zone").AddComponent<SphereCollider>();
        zone.isTrigger = true;
        var helper = zone.gameObject.AddComponent<MApHelper>();
        helper.Tag_ = "car";
        helper.Cams_ = new[] { new GameObject("Camera1"), new GameObject("Camera2") };
        // Zone and car both sit at the origin with radius 0.5, so they overlap. At (5,0,0) the
        // centres are 5 apart, beyond the 1 that touching needs, so the first camera must come
        // back.
        var car = new GameObject("Truck") { tag = "car" }.AddComponent<SphereCollider>();
        Player.Frame();
        Player.Frame();
        Assert.True(helper.Cams_[1].activeInHierarchy && !helper.Cams_[0].activeInHierarchy);
        car.transform.position = new Vector3(5, 0, 0);
        Player.Frame();
        Assert.True(helper.Cams_[0].activeInHierarchy && !helper.Cams_[1].activeInHierarchy);
    }
}

using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GamePlayTests : SceneTest
{
    /// <summary>A trigger marker tagged "NewSpher" with a renderer and a child arrow, its objects wired and off.</summary>
    static LevelObjectives Marker(bool last = false)
    {
        var objective = Wired<LevelObjectives>("Marker", "NewSpher");
        objective.gameObject.AddComponent<SphereCollider>().isTrigger = true;
        objective.gameObject.AddComponent<Renderer>();
        new GameObject("Arrow").transform.parent = objective.transform;
        objective.isLatTraget = last;
        return objective;
    }

    [Fact]
    public void JoyStickDragsWithinItsRadiusAndSnapsBack()
    {
        var knob = Knob();
        Player.Frame();
        Pull(new Vector2(1, 1), new Vector2(1, 6));
        Near(new Vector3(0, 3, 0), knob.transform.position);
        Near(new Vector3(0, 2, 0), knob.GetPosition());
        Input.Release();
        Player.Frame();
        Near(Vector3.zero, knob.transform.position);
    }

    [Fact]
    public void JoyStickTakesOnlyATouchThatBeginsOnTheKnob()
    {
        Application.platform = RuntimePlatform.Android;
        var knob = Knob();
        knob.gameObject.AddComponent<SphereCollider>();
        Player.Frame();
        Pull(new Vector2(2, 0), new Vector2(2, 2));
        Near(Vector3.zero, knob.transform.position);
        Input.Release();
        Player.Frame();
        Pull(new Vector2(0, 0), new Vector2(0, 1));
        Near(new Vector3(0, 1, 0), knob.transform.position);
        Input.Release();
        Player.Frame();
        Near(Vector3.zero, knob.transform.position);
    }

    [Fact]
    public void VehicleIsDrivenByTheJoyStickUntilSwitchedOff()
    {
        var body = Vehicle("Truck");
        Player.Frame();
        Pull(new Vector2(0, 0), new Vector2(0, 3));
        Player.Run(1);
        Assert.True(body.transform.position.z > 5, $"{body.transform.position}");
        body.GetComponent<VehicleControl>().enabled = false;
        float z = body.transform.position.z;
        Player.Run(1);
        Assert.Equal(z, body.transform.position.z);
    }

    [Fact]
    public void StonesCountOnceEachUpToTargetThenTheNextObjectiveAndMessage()
    {
        var controller = Wired<GameController>("GameController");
        var objective = Marker();
        objective.Target = 2;
        objective.Target_Stones = new GameObject("Target").AddComponent<Text>();
        objective.TotalStones = new GameObject("Total").AddComponent<Text>();
        var counter = objective.RedCounterStone.AddComponent<Animation>();
        var stone = Sphere("Stone", "Stone", Vector3.zero);
        Player.Frame();
        Assert.Equal("2", objective.Target_Stones.text);
        Assert.Equal("1", objective.TotalStones.text);
        Assert.True(counter.isPlaying);
        stone.transform.position = new Vector3(5, 0, 0);
        Player.Frame();
        stone.transform.position = Vector3.zero;
        Player.Frame();
        Assert.Equal("1", objective.TotalStones.text);
        Assert.False(objective.NextTarget.activeInHierarchy);

        Sphere("Stone", "Stone", Vector3.zero);
        Player.Frame();
        Assert.Equal("2", objective.TotalStones.text);
        Assert.True(objective.NextTarget.activeInHierarchy);
        Assert.False(objective.GetComponent<Collider>().enabled);
        Assert.False(objective.GetComponent<Renderer>().enabled);
        Assert.False(objective.transform.GetChild(0).gameObject.activeInHierarchy);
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
        var objective = Marker();
        Vehicle("CementedTruck");
        Player.Frame();
        Assert.True(objective.RockGenerator.activeInHierarchy);
        Assert.True(objective.NextTarget.activeInHierarchy);
        Assert.Equal("Untagged", objective.gameObject.tag);
    }

    [Fact]
    public void FlatbedDumpsItsRocksAndLosesControlFrom5To15Seconds()
    {
        var objective = Marker();
        var rocks = new GameObject("Rocks").AddComponent<DumpRocks>();
        rocks.enabled = false;
        var rock = new GameObject("Rock").AddComponent<Rigidbody>();
        rock.isKinematic = true;
        rock.transform.parent = rocks.transform;
        var control = Vehicle("Model_Trucks_Flatbed").GetComponent<VehicleControl>();
        Player.Run(1);
        Assert.True(rock.transform.position.y < -1, $"{rock.transform.position}");
        Assert.True(objective.NextTarget.activeInHierarchy);
        Player.Run(3.9f);
        Assert.True(control.enabled);
        Player.Run(0.2f);
        Assert.False(control.enabled);
        Player.Run(9.8f);
        Assert.False(control.enabled);
        Player.Run(0.2f);
        Assert.True(control.enabled);
    }

    [Fact]
    public void ForkLiftMovesBox21UnderBox12sParent()
    {
        var controller = Wired<GameController>("GameController");
        var objective = Marker();
        var stack = new GameObject("Stack");
        objective.Box12.transform.parent = stack.transform;
        Vehicle("ForkLift");
        Player.Frame();
        Assert.Same(stack.transform, objective.Box21.transform.parent);
        Assert.True(objective.NextTarget.activeInHierarchy);
        Player.Run(4.1f);
        Assert.True(controller.NextObjective_Message.activeInHierarchy);
    }

    [Fact]
    public void FinalMarkerFreezesTheVehicle()
    {
        var objective = Marker();
        objective.NextTarget = null;
        var body = Vehicle("Truck");
        Sphere("Hull", "CARCollision", new Vector3(0, 0, -5)).transform.parent = body.transform;
        Player.Frame();
        Pull(new Vector2(0, 0), new Vector2(0, 3));
        Player.Run(1);
        Assert.True(body.isKinematic);
        Assert.False(objective.GetComponent<SphereCollider>().enabled);
        Assert.False(objective.transform.GetChild(0).gameObject.activeInHierarchy);
        float z = body.transform.position.z;
        Player.Run(1);
        Assert.Equal(z, body.transform.position.z);
    }

    [Fact]
    public void LastObjectiveCompletesTheLevelOnce()
    {
        Wired<GameController>("GameController").TimeLimit = 2;
        var arrow = new GameObject("lookAt_Arrow").AddComponent<LookAtClass>();
        Marker(last: true).NextTarget = null;
        Sphere("Hull", "CARCollision", Vector3.zero).transform.parent = Vehicle("Truck").transform;
        Player.Frame();
        Assert.False(arrow.enabled);
        Player.Run(2.9f);
        Assert.Empty(Application.requests);
        Player.Run(0.2f);
        Assert.Equal(new[] { "LoadLevel LevelEnd" }, Application.requests);
        Assert.Equal("LevelCompleted", PlayerPrefs.GetString("LevelEnd"));
        Assert.Equal(0, PlayerPrefs.GetInt("timeUp"));
    }

    [Fact]
    public void TimeUpEndsTheLevelAsGameOver()
    {
        Wired<GameController>("GameController").TimeLimit = 1;
        Player.Run(4.1f);
        Assert.Equal(new[] { "LoadLevel LevelEnd" }, Application.requests);
        Assert.Equal("GameOver", PlayerPrefs.GetString("LevelEnd"));
        Assert.Equal(1, PlayerPrefs.GetInt("timeUp"));
    }

    [Fact]
    public void LevelCargoActivatesOnlyTheSavedLevelsObjectives()
    {
        PlayerPrefs.SetInt("Level", 2);
        var sets = new[] { new GameObject("1"), new GameObject("2"), new GameObject("3") };
        new GameObject("Level_Cargo").AddComponent<Level_Cargo>().Level_Objectives = sets;
        Player.Frame();
        Assert.Equal(new[] { false, true, false }, sets.Select(s => s.activeInHierarchy));
    }

    [Fact]
    public void ArrowsPointAtTheirTargetsAndOnLevel9AtTheMud()
    {
        var arrow = new GameObject("lookAt_Arrow").AddComponent<LookAtClass>();
        new GameObject("Target") { tag = "NewSpher" }.transform.position = new Vector3(0, 5, 0);
        new GameObject("Mud") { tag = "Mud" }.transform.position = new Vector3(5, 0, 0);
        var look = new GameObject("Eye").AddComponent<Look_At_Specific>();
        look.To_Look_At = new GameObject("Truck");
        look.To_Look_At.transform.position = new Vector3(0, -3, 0);
        Player.Frame();
        Near(new Vector3(0, 1, 0), arrow.transform.forward);
        Near(new Vector3(0, -1, 0), look.transform.forward);
        PlayerPrefs.SetInt("Level", 9);
        look.To_Look_At.transform.position = new Vector3(-3, 0, 0);
        Player.Frame();
        Near(new Vector3(1, 0, 0), arrow.transform.forward);
        Near(new Vector3(-1, 0, 0), look.transform.forward);
    }

    [Fact]
    public void MapHelperSwitchesToTheSecondCameraWhileTheTaggedObjectIsInside()
    {
        var helper = Sphere("Zone", "Untagged", Vector3.zero, true).gameObject.AddComponent<MApHelper>();
        helper.Tag_ = "car";
        helper.Cams_ = new[] { new GameObject("Camera1"), new GameObject("Camera2") };
        var car = Sphere("Truck", "car", Vector3.zero);
        Player.Run(0.04f);
        Assert.Equal(new[] { false, true }, helper.Cams_.Select(c => c.activeInHierarchy));
        car.transform.position = new Vector3(5, 0, 0);
        Player.Frame();
        Assert.Equal(new[] { true, false }, helper.Cams_.Select(c => c.activeInHierarchy));
    }
}

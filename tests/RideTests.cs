/*
 * Plays a ride scene through the host and checks the gameplay scripts by what they visibly do: the
 * countdown and intro, touch buttons and tilt steering, the recycled road and traffic, dollars,
 * close calls and the police car, then the crash, pause and leave screens. Most tests start from
 * Ride, which leaves the bike in the gap at x 2.2 with the controls unlocked, then hold buttons or
 * tilt for set seconds. Some build extra road or traffic scripts by hand, copying their prefab
 * references from the scene's TestClone, to check scripts the scene does not run on its own.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class RideTests : GameTest
{
    [Fact]
    public void CountdownMountsStartsAndHoldsTheBikeUntilGo()
    {
        Play();
        Run("wait 0.5");
        // Half a second in, the countdown reads 3 and the mount clip plays, and a second later it
        // reads 2 while the engine starts.
        Assert.Equal(("3", "mount-bike"), (Text("HUD", "Countdown"), Clip));
        Run("wait 1");
        Assert.Equal(("2", "start-engine"), (Text("HUD", "Countdown"), Clip));
        Run("wait 2");
        Assert.Equal("GO!", Text("HUD", "Countdown"));
        // At GO! the bike is still held at its start z of -45, and it moves only once the
        // countdown is gone.
        Assert.Equal(-45, Bike.z);
        Run("wait 1");
        Assert.False(Find("Countdown").GetComponent<UnityEngine.UI.Text>().enabled);
        Assert.True(Bike.z > -45);
    }

    [Fact]
    public void RidingAtFullSpeedShowsSpeedDistanceScoreAndReportsAchievements()
    {
        Ride();
        Run("hold Accl 45");
        Assert.False(collision.collideOnce);
        // 45 s of full throttle takes the speed to about 70 km/h. The speed label truncates it and
        // the distance label keeps two decimals.
        Assert.InRange(Translate.speed, 69.9f, 70.3f);
        Assert.Equal((int)Translate.speed + " Km/h", Text("HUD", "Speed"));
        Assert.Equal(Translate.dist.ToString("F2") + "Km", Text("HUD", "Distance"));
        Assert.True(Translate.dist > 1 && Scores.Score > 5000);
        Assert.Equal(((int)Scores.Score).ToString(), Text("HUD", "Score"));
        var achievements = PlayGamesPlatform.Instance.achievements.Keys;
        // After more than 1 km and 5000 points, exactly these two achievements are reported,
        // compared in sorted order.
        Assert.Equal(new[] { "YOUR_ACHIEVEMENT_ID_DISTANCE_1000M", "YOUR_ACHIEVEMENT_ID_SCORE_5000" }, achievements.OrderBy(a => a));
    }

    [Fact]
    public void TouchButtonsAccelerateBrakeAndWheelie()
    {
        Ride();
        float speed = Translate.speed;
        Run("wait 1");
        // With no button held, the speed ebbs by 1.5 in one second.
        Assert.Equal(speed - 1.5f, Translate.speed, 2);
        Run("hold Accl 2");
        // The expected figure after 2 s of throttle is the ebbed speed plus 60 × (0.3 − 0.05) =
        // 15, minus a further 0.05, checked to one decimal.
        Assert.Equal(speed - 1.5f + 60 * (0.3f - 0.05f) - 0.05f, Translate.speed, 1);
        var wheelie = Find("Wheelie").GetComponent<EasyButton>();
        // The buttons are held directly on their EasyButton so single frames can be checked.
        // Releasing the wheelie plays WheelieDown and clears wheelieCheck.
        wheelie.held = true;
        Run("wait 0.5");
        Assert.Equal("WheelieStand", Clip);
        wheelie.held = false;
        Frame();
        Assert.Equal("WheelieDown", Clip);
        Assert.False(BrakeAcclScript.wheelieCheck);
        var brake = Find("Brake").GetComponent<EasyButton>();
        // The brake light follows the button frame by frame.
        brake.held = true;
        Frame();
        Assert.True(Shown("BrakeLight"));
        brake.held = false;
        Frame();
        Assert.False(Shown("BrakeLight"));
        Run("hold Brake 3");
        Assert.InRange(Translate.speed, 3, 5); // braking stops at 5, then the speed only ebbs
    }

    [Fact]
    public void TiltingSteersFasterAtSpeedAndStopsAtTheRoadSide()
    {
        Ride();
        // 0.6 × 0.3 s × 10 gives 1.8 of sideways travel.
        Assert.Equal(2.2f, Bike.x, 2); // 0.6 tilt for 0.3 s at 10 a second, below 25 km/h
        Run("hold Accl 8", "tilt -0.2", "wait 0.3");
        // After 8 s of throttle, a small left tilt plays DriveLeft and raises x.
        Assert.Equal("DriveLeft", Clip);
        Assert.InRange(Bike.x, 2.9f, 3.1f); // 28 a second from 65 km/h, where 10 a second would take it to 2.5
        Run("tilt -1", "wait 1");
        // A full tilt for a second pins x at exactly 9.5, and touching the road side counts as a
        // crash.
        Assert.Equal(9.5f, Bike.x);
        Assert.True(collision.collideOnce);
    }

    [Fact]
    public void IntroHandsTheCameraOverAndUnlocksTheControls()
    {
        Play();
        // The intro opens on the police camera and hands over to the bike camera after 4.3 s.
        Assert.True(Shown("PoliceCamera") && !Shown("BikeCamera"));
        Run("wait 4.3");
        Assert.True(Shown("BikeCamera") && !Shown("PoliceCamera"));
        while (Bike.z < -14) Frame();
        // Frames are stepped until the bike passes z -14, where the police camera is shown again.
        Assert.True(Shown("PoliceCamera"));
        Run("hold Accl 0.6");
        // Holding the throttle at this point still leaves the speed at exactly 15.
        Assert.Equal(15, Translate.speed);
        Run("wait 0.1");
        Assert.True(Camera1Script.now_move_RL);
        while (Bike.z < -1) Frame();
        // StartScreen still exists just before z 0 and is gone once the bike reaches it.
        Assert.NotNull(Find("StartScreen"));
        while (Bike.z < 0) Frame();
        Assert.Null(Find("StartScreen"));
    }

    [Fact]
    public void RoadIsRecycledAheadWithTheE4SegmentOnATimer()
    {
        Ride();
        // A plain TimerClone is built beside the scene's TestClone with the same segment prefabs
        // and mover, recycling at 40, so both road scripts are checked in one ride.
        var plain = new GameObject("Timer").AddComponent<TimerClone>();
        var traffic = Script<TestClone>();
        (plain.E1, plain.E2, plain.E4, plain.MoverRef, plain.DistanceToRecycle) = (traffic.E1, traffic.E2, traffic.E4, traffic.MoverRef, 40);
        var segments = new System.Collections.Generic.HashSet<GameObject>();
        for (int second = 0; second < 40; second++)
        {
            Run("hold Accl 1");
            foreach (var platforms in new[] { traffic.platforms, plain.platforms })
            {
                // After each second, the rearmost segment is at most 40 plus a margin of 3 behind
                // the bike, and neighbouring segments sit 48.96 apart.
                Assert.True(platforms[0].transform.position.z + 40 + 3 >= Bike.z);
                Assert.True(platforms.Zip(platforms.Skip(1), (a, b) => b.transform.position.z - a.transform.position.z).All(gap => System.Math.Abs(gap - 48.96f) < 0.01f));
                segments.UnionWith(platforms.Where(p => p.name == "E4(Clone)"));
            }
        }
        // A destroyed object compares as false, so this counts collected E4 copies that no longer
        // exist.
        Assert.True(segments.Count(e4 => !e4) >= 2); // dropped once passed
    }

    [Fact]
    public void TrafficDrivesOnTheSpawnPointsAndComesBackAhead()
    {
        Ride();
        var pool = Script<TestClone>().CarsPool;
        // The foremost active car in the pool is the one followed.
        var car = pool.Where(c => c.activeInHierarchy).OrderBy(c => c.transform.position.z).Last();
        Vector3 start = car.transform.position;
        var wheel = car.transform.FindChild("FrontWheel").localRotation;
        // Cars spawn on one of four lane x values at road height -3.097.
        Assert.Contains(start.x, new[] { 0.77f, 3.53f, 4.51f, 7.37f });
        Assert.Equal(-3.097f, start.y);
        Run("wait 1");
        // In one second the car moves 8 along z and its front wheel turns.
        Assert.Equal(8, car.transform.position.z - start.z, 1);
        Assert.NotEqual(wheel, car.transform.FindChild("FrontWheel").localRotation);
        Run("hold Accl 15");
        // After 15 s of throttle, no active car is more than 6 behind the bike and at least one is
        // over 40 ahead, so passed cars come back in front.
        Assert.All(pool.Where(c => c.activeInHierarchy), c => Assert.True(c.transform.position.z > Bike.z - 6));
        Assert.Contains(pool, c => c.activeInHierarchy && c.transform.position.z > Bike.z + 40);
    }

    [Fact]
    public void VehiclesSlowBehindABusOrCarAndGetTheirSpeedBackTwoSecondsLater()
    {
        Ride();
        var traffic = Script<TestClone>();
        GameObject Place(GameObject prefab, float x, float ahead)
        {
            var copy = (GameObject)Object.Instantiate(prefab);
            copy.transform.position = new Vector3(x, -3.097f, Bike.z + ahead);
            copy.SetActive(true);
            return copy;
        }
        // car1 sits 9 behind a bus in the 7.37 lane, and car2 sits 7 behind car3 in the 0.77 lane.
        var behindBus = Place(traffic.car1, 7.37f, 300).GetComponent<TranslateCar>();
        Place(traffic.Bus, 7.37f, 309);
        var behindCar = Place(traffic.car2, 0.77f, 293).GetComponent<TranslateCar1>();
        Place(traffic.car3, 0.77f, 300);
        Run("wait 0.1");
        // A tenth of a second later, the car behind the bus has stopped and the one behind the car
        // runs at -6. Both keep those speeds to 1.8 s and are back at -8 by 2.1 s.
        Assert.Equal((0f, -6f), (behindBus.speed, behindCar.speed));
        Run("wait 1.7");
        Assert.Equal((0f, -6f), (behindBus.speed, behindCar.speed));
        Run("wait 0.3");
        Assert.Equal((-8f, -8f), (behindBus.speed, behindCar.speed));
    }

    [Fact]
    public void DestroyCarPlacesSixCarsByLanesAndPutsThemBackAhead()
    {
        Ride();
        // A DestroyCar is built by hand with the scene's car prefabs and the bike as reference,
        // and one frame is enough for it to place its cars.
        var lanes = new GameObject("Lanes").AddComponent<DestroyCar>();
        var traffic = Script<TestClone>();
        (lanes.car1, lanes.car2, lanes.car3, lanes.car4, lanes.Bus, lanes.Truck, lanes.bikeRef) = (traffic.car1, traffic.car2, traffic.car3, traffic.car4, traffic.Bus, traffic.Truck, traffic.MoverRef);
        lanes.gameObject.AddComponent<AudioSource>();
        Frame();
        // Six cars are active, each on a lane x, and all more than 60 ahead of the bike.
        Assert.Equal(6, lanes.Cars_Hurdle.Count(c => c.activeInHierarchy));
        Assert.All(lanes.Cars_Hurdle, c => Assert.Contains(c.transform.position.x, new[] { 0.77f, 3.53f, 4.51f, 7.37f }));
        Assert.True(lanes.Cars_Hurdle.Min(c => c.transform.position.z) > Bike.z + 60);
        Run("hold Accl 15");
        Assert.False(collision.collideOnce);
        // After 15 s in the gap there is no crash, and every car is still active and within 10
        // behind the bike, so it keeps putting them back ahead.
        Assert.All(lanes.Cars_Hurdle, c => Assert.True(c.activeInHierarchy && c.transform.position.z > Bike.z - 10));
    }

    [Fact]
    public void BusPullsOutOnE4AsTheBikeNears()
    {
        Ride();
        var traffic = Script<TestClone>();
        while (!traffic.platforms.Any(p => p.name == "E4(Clone)")) Run("hold Accl 1");
        // Throttle is held a second at a time until an E4 segment is in the road, then in tenths
        // until its MoveBusScript distance falls below 40.
        var pullOut = traffic.platforms.Single(p => p.name == "E4(Clone)").GetComponent<MoveBusScript>();
        while (pullOut.dist >= 40) Run("hold Accl 0.1");
        Run("hold Accl 0.2");
        // 0.2 s later exactly one of the four vehicles is active. Its x lies between the road side
        // and the nearest lane on either side, and it is parented to the segment.
        var moving = new[] { pullOut.Bus, pullOut.Truck, pullOut.Bus1, pullOut.Truck1 }.Single(v => v.activeInHierarchy);
        Assert.True(moving.transform.position.x is > 7.37f and < 9.3f or > -1 and < 0.77f);
        Assert.Same(pullOut.transform, moving.transform.parent);
    }

    [Fact]
    public void PassingCloseByACarCountsACloseCall()
    {
        Ride();
        Run("hold Accl 10");
        // Ten seconds in the gap between the lanes passes cars close enough to count, and the
        // IncCar notice turns fully opaque.
        Assert.True(CarHornScript.closecalls > 0);
        Assert.Equal(1, Find("IncCar").GetComponent<TextMesh>().color.a);
    }

    [Fact]
    public void DollarsArePlacedAheadPickedUpAndCounted()
    {
        Play();
        var dollars = Script<DollarPickUp>().Dollars;
        // Play alone is used so the dollars are read at their start: four of them, 60 apart from z
        // 35, each in one of three columns.
        Assert.Equal(new[] { 35f, 95, 155, 215 }, dollars.Select(d => d.transform.position.z));
        Assert.All(dollars, d => Assert.Contains(d.transform.position.x, new[] { 1.44f, 3.87f, 6.56f }));
        Steer();
        Run("hold Accl 10");
        // Steering into the gap and 10 s of throttle picks some up. The HUD shows the count, and
        // no dollar stays more than 6 behind.
        Assert.True(DollarPickUp.DollarCount > 0);
        Assert.Equal("$ : " + DollarPickUp.DollarCount, Text("HUD", "Dollars"));
        Assert.All(dollars, d => Assert.True(d.activeInHierarchy && d.transform.position.z > Bike.z - 6));
    }

    [Fact]
    public void PoliceFollowsWithLightsAndSirenAndCatchesASlowBike()
    {
        Ride();
        var police = Find("PoliceCar");
        Assert.True(police.GetComponent<AudioSource>().isPlaying);
        bool on = false, off = false;
        // Light1 is sampled over 45 frames, with Frame in the loop's step so each sample comes
        // before the frame advances. Seeing both states means the lights blink.
        for (int frame = 0; frame < 45; frame++, Frame()) (on, off) = (on || Shown("Light1"), off || !Shown("Light1"));
        Assert.True(on && off);
        // The police car rides 4.5 to 8 behind the bike, and braking lets it catch up and end the
        // ride.
        Assert.InRange(Bike.z - police.transform.position.z, 4.5f, 8);
        Run("hold Brake 0.5", "wait 3");
        Assert.True(collision.collideOnce);
    }

    [Fact]
    public void CrashShowsTheGameOverFiguresAndSavesTheNewHighScore()
    {
        Ride();
        // A full left tilt at speed crashes into the road side. The controls and the game over
        // panel are hidden at once, and the panel appears within a second.
        Run("hold Accl 10", "tilt -1", "wait 0.5");
        Assert.True(collision.collideOnce);
        Assert.Equal("Crash", Clip);
        Assert.DoesNotContain(new[] { "GameControl", "Accl", "Brake", "Wheelie", "GameOverPanel" }, Shown);
        Run("wait 1");
        Assert.True(Shown("GameOverPanel"));
        // The total is the score plus 15 per close call and 10 per dollar; for example, a score of
        // 6000 with 3 close calls and 2 dollars gives 6000 + 45 + 20 = 6065.
        int total = (int)Scores.Score + 15 * CarHornScript.closecalls + 10 * DollarPickUp.DollarCount;
        Assert.True(CarHornScript.closecalls > 0 && DollarPickUp.DollarCount > 0);
        // These are the panel texts in order. The distance here has a space before Km, unlike the
        // HUD.
        Assert.Equal(new[] { ((int)Scores.Score).ToString(), Translate.dist.ToString("F2") + " Km", CarHornScript.closecalls.ToString(), DollarPickUp.DollarCount.ToString(), "New HighScore :", total.ToString() },
            new[] { "Score", "Distance", "CloseCalls", "Dollars", "HighScoreLabel", "HighScore" }.Select(t => Text("GameOverPanel", t)));
        Assert.Equal(total, PlayerPrefs.GetInt("HighScore"));
        // The new total is saved as HighScore and posted once to the leaderboard.
        Assert.Equal(new long[] { total }, PlayGamesPlatform.Instance.scores);
    }

    [Fact]
    public void CrashBelowTheHighScoreKeepsIt()
    {
        PlayerPrefs.SetInt("HighScore", 100000);
        Ride();
        Run("tilt -1", "wait 2");
        // Below the saved score, the label reads High Score, the saved figure stays, and nothing
        // is posted.
        Assert.Equal(("High Score :", "100000"), (Text("GameOverPanel", "HighScoreLabel"), Text("GameOverPanel", "HighScore")));
        Assert.Equal(100000, PlayerPrefs.GetInt("HighScore"));
        Assert.Empty(PlayGamesPlatform.Instance.scores);
    }

    [Fact]
    public void PauseStopsTimeControlsAndSoundsAndResumeBringsThemBack()
    {
        Ride();
        Run("click Pause_Fnc");
        float z = Bike.z;
        Run("hold Accl 1");
        // While paused, time stands still, so holding the throttle for a second leaves the bike
        // where it was.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(z, Bike.z);
        Assert.True(Shown("PausePanel"));
        Assert.DoesNotContain(new[] { "GameControl", "Accl", "Brake", "Wheelie" }, Shown);
        // Pause also stops the road, police and bike sounds, and resume brings back the road and
        // police ones.
        Assert.DoesNotContain(new[] { "Road", "PoliceCar", "Bike" }, n => Find(n).GetComponent<AudioSource>().isPlaying);
        Run("click Resume_Fnc", "wait 0.5");
        Assert.True(Bike.z > z);
        Assert.True(!Shown("PausePanel") && Shown("GameControl") && Shown("Accl"));
        Assert.True(Find("Road").GetComponent<AudioSource>().isPlaying && Find("PoliceCar").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void LeavingAsksFirstAndRestartReloads()
    {
        Ride();
        Run("click Pause_Fnc", "click GotoMainMenu_Fnc");
        Assert.True(Shown("RUSurePanel") && !Shown("PausePanel"));
        Run("click NO_Fnc");
        Assert.True(Shown("PausePanel") && !Shown("RUSurePanel"));
        // Restart reloads the ride with time running and the bike back at -45.
        Run("click Restart_Fnc", "wait 0.1");
        Assert.Equal((1f, -45f), (Time.timeScale, Bike.z));
        // After a crash, the menu button swaps the game over panel for the confirm panel, and NO
        // brings the game over panel back.
        Run("wait 7", "tilt -1", "wait 2", "click GotoMainMenu_Fnc");
        Assert.False(Shown("GameOverPanel"));
        Run("click NO_Fnc");
        Assert.True(Shown("GameOverPanel") && !Shown("RUSurePanel"));
        // Yes loads the main menu, and Escape during a new ride also goes straight back to it.
        Run("click GotoMainMenu_Fnc", "click Yes_Fnc", "wait 0.1");
        Assert.Equal("MainMenu", Engine.level);
        Play();
        Run("key Escape");
        Assert.Equal("MainMenu", Engine.level);
    }

    [Fact]
    public void ObjectPoolHandsOutItsCopiesByNameAndTakesThemBack()
    {
        Play();
        var pool = ObjectPool.instance;
        // With true, the pool hands out only a copy it holds and returns null when none is left.
        // Two Dollars are held, each active and unparented.
        var first = pool.GetObjectForType("Dollar", true);
        var second = pool.GetObjectForType("Dollar", true);
        Assert.True(first.activeInHierarchy && second.activeInHierarchy && first != second && first.transform.parent == null);
        Assert.Null(pool.GetObjectForType("Dollar", true));
        // With false, a new copy is made, and once pooled it is the next one handed out.
        var extra = pool.GetObjectForType("Dollar", false);
        pool.PoolObject(extra);
        Assert.Same(extra, pool.GetObjectForType("Dollar", true));
        // An unknown name gets null even with false.
        Assert.Null(pool.GetObjectForType("Tractor", false));
        Assert.Equal(3, pool.pooledObjects[1].Count);
        pool.PoolObject(first);
        // Pooling deactivates a copy and makes it available to hand out again.
        Assert.False(first.activeInHierarchy);
        Assert.Same(first, pool.GetObjectForType("Dollar", true));
    }
}

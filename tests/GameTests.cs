/*
 * Runs the game's scenes on the stub engine and checks what the scripts do in play. Each test
 * loads a scene, sometimes with PlayerPrefs pairs set first, and then advances fixed 0.02-second
 * frames with Engine.Step. It drives play through Input setters, Click calls and direct moves of
 * transforms, then reads positions, active flags, UI texts, colours and saved prefs. Static flags
 * such as BonusGameManager.UnDie and Enemy.flagPause are set by the tests themselves and last from
 * frame to frame, so the crash test turns UnDie off again before it needs a real fall.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class GameTests
{
    /// <summary>
    /// This is looked up again on every read rather than stored, so each test gets the Player of
    /// the scene it loaded last.
    /// </summary>
    static Player P => Get<Player>("Player");

    /// <summary>
    /// Only objects active in the hierarchy count, and the result is sorted by z. Taking the first
    /// ring whose z passes a point therefore gives the nearest ring ahead of it.
    /// </summary>
    static BarBorder[] Rings => Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<BarBorder>())
        .Where(b => b != null).OrderBy(b => b.transform.position.z).ToArray();

    /// <summary>
    /// Single throws unless the spawned object has exactly one child, so each prefab used here must
    /// hold one child, and that child is what the test moves and checks.
    /// </summary>
    static GameObject Lane(string prefab, float z, Quaternion rotation) => Spawn(prefab, Z(z), rotation).transform.Cast<Transform>().Single().gameObject;

    /// <summary>
    /// Moves the player down the tube, kept from falling, until the finish is laid; returns its z.
    /// </summary>
    static float RunToFinish()
    {
        BonusGameManager.UnDie = true;
        // Each pass moves the player 25 units ahead and runs one frame, so the track keeps being
        // laid ahead of it until a finish appears.
        while (Named("Finish(Clone)").Length == 0)
        {
            P.transform.position = Z(P.transform.position.z + 25);
            Engine.Step(1);
        }
        return Named("Finish(Clone)")[0].transform.position.z;
    }

    [Fact]
    public void Track_LaysRingsAheadTheFirstNineWholeThenGapsWithKillAreasHazardsAndBonuses()
    {
        Load("Game");
        HashSet<BarBorder> seen = new HashSet<BarBorder>();
        // That is 300 frames, or six seconds of play; every ring that was active at any point is
        // collected.
        for (int i = 0; i < 300; i++)
        {
            seen.UnionWith(Rings);
            Engine.Step(1);
        }
        BarBorder[] rings = seen.OrderBy(b => b.transform.position.z).ToArray();
        Assert.True(rings.Last().transform.position.z > P.transform.position.z + 50);
        // Each ring has eight parts, and no part is shared between rings; for example, 20 rings
        // must give 160 distinct parts.
        Assert.Equal(rings.Length * 8, rings.SelectMany(r => r.Part).Distinct().Count());
        for (int i = 0; i < rings.Length; i++)
        {
            // Ring i sits at i times RingLength to two decimals, so the rings seen run on from z 0
            // with none missing.
            Assert.Equal(i * Scenes.RingLength, rings[i].transform.position.z, 2);
            Assert.All(rings[i].Part, p => Assert.Same(rings[i].transform, p.transform.parent));
            int gaps = rings[i].Part.Count(p => !p.active);
            // Each inactive part, or gap, has exactly one Kill Area child on its ring.
            Assert.Equal(gaps, rings[i].transform.Cast<Transform>().Count(t => t.name == "Kill Area(Clone)"));
            if (i < 9)
                Assert.Equal(0, gaps);
        }
        Assert.Contains(rings.Skip(9), r => r.Part.Any(p => !p.active));
        // The one large hazard lies within 5 units past the start of the tenth ring, the first
        // ring that may have gaps.
        Assert.InRange(Named("Hazard(Clone)").Single().transform.position.z, 9 * Scenes.RingLength, 9 * Scenes.RingLength + 5);
        Assert.Equal(8, Named("Small Hazard(Clone)").Length);
        Assert.True(Named("Bonus Item(Clone)").Length >= 5);
    }

    [Fact]
    public void Running_MovesByTheBoughtCarsStatsAndSteersByKeysAndTilt()
    {
        Load("Game", ("ShopSpeed", 60), ("ShopControl", 60), ("ShopNitro", 50));
        // That is 50 frames, one second, before the distance per frame is measured.
        Engine.Step(50);
        Transform p = P.transform;
        float z = p.position.z;
        Engine.Step(1);
        Assert.Equal(P.speed3 + 0.6f, p.position.z - z, 3);
        Click("Player", "SpeedUp");
        z = p.position.z;
        Engine.Step(1);
        // Speeding up doubles the speed3 term and adds 50/43 per frame, with ShopNitro at 50. If
        // speed3 were 1, the step would be 2 + 0.6 + 1.163 = 3.763.
        Assert.Equal(2 * P.speed3 + 0.6f + 50 / 43f, p.position.z - z, 3);
        Click("Player", "UnSpeedUp");
        z = p.position.z;
        Engine.Step(1);
        Assert.Equal(P.speed3 + 0.6f, p.position.z - z, 3);

        Input.SetKey("left", true);
        Engine.Step(2);
        Input.SetKey("left", false);
        // Two frames of left give 348 degrees, or -12, so a key turns 6 degrees a frame at
        // ShopControl 60. Three frames of right then give 348 + 18 = 366, which reads as 6.
        Assert.Equal(348, p.rotation.eulerAngles.z, 1);
        Input.SetKey("right", true);
        Engine.Step(3);
        Input.SetKey("right", false);
        Assert.Equal(6, p.rotation.eulerAngles.z, 1);
        Input.acceleration = new Vector3(0.5f, 0, 0);
        Engine.Step(2);
        Input.acceleration = new Vector3(0, 0, 0);
        // A tilt of 0.5 for two frames adds 6 degrees, which is 3 degrees a frame.
        Assert.Equal(12, p.rotation.eulerAngles.z, 1);
    }

    [Fact]
    public void Crash_RacerAndPlayerFallAsRagdollsComeBackAndABonusOverAGapGoes()
    {
        Load("Game", ("Pur1", 2));
        P.transform.rotation = Quaternion.Euler(0, 0, 180);
        Enemy blu = Get<Enemy>("BLU Racer");
        float bz = blu.transform.position.z;
        // The hazard is laid 3 units ahead of BLU, in BLU's own lane.
        Lane("Hazard", bz + 3, blu.transform.rotation);
        Engine.Step(1);
        Assert.False(blu.enemy.active);
        Assert.Single(Named("Racer Ragdoll(Clone)"));
        float fallZ = blu.transform.position.z;
        Engine.Step(100);
        Assert.True(blu.enemy.active);
        // After 100 frames, or two seconds, the racer is back 50 units behind where it fell; a
        // precision of 0 compares the values rounded to whole units.
        Assert.Equal(fallZ - 50, blu.transform.position.z, 0);

        BonusGameManager.UnDie = true;
        P.transform.position = Z(300);
        // The track is laid beyond z 300 while falling is off, so a Kill Area past that point can
        // be found.
        Engine.Step(10);
        GameObject kill = Named("Kill Area(Clone)").First(k => k.transform.position.z > 300);
        GameObject coin = Lane("Bonus Item", kill.transform.position.z + 5, kill.transform.rotation);
        P.transform.rotation = kill.transform.rotation;
        P.transform.position = Z(kill.transform.position.z + 10);
        // The test turns falling back on only after the player stands in the gap's lane, so the
        // next frame is a real crash.
        BonusGameManager.UnDie = false;
        string said = Output(() => Engine.Step(1));
        float crashZ = P.transform.position.z;
        Assert.False(coin);
        Assert.Contains("Handheld.Vibrate", said);
        Assert.False(P.playerObj.active);
        Assert.False(P.collider.active);
        Assert.Single(Named("Ragdoll 3(Clone)"));

        Engine.Step(100);
        float least = float.MaxValue;
        int blinks = 0, frames = 0;
        // After the crash, this counts each change of the model's visibility until the collider
        // comes back, with a cap of 400 frames.
        for (bool shown = P.playerObj.active; !P.collider.active && frames < 400; frames++)
        {
            Engine.Step(1);
            least = System.Math.Min(least, P.transform.position.z);
            if (shown != P.playerObj.active)
                blinks++;
            shown = P.playerObj.active;
        }
        // Eased toward 30 units behind while it runs on again at its car's speed.
        Assert.InRange(crashZ - least, 0.1f, 30);
        Assert.InRange(blinks, 9, 11);
        // Between 90 and 130 frames is 1.8 to 2.6 seconds of blinking.
        Assert.InRange(frames, 90, 130);
    }

    [Fact]
    public void Racers_RunAheadTurnToTheLaneOfTheRingAheadAndHideFarBehind()
    {
        Load("Game");
        int checks = 0, inLane = 0;
        for (int f = 0; f < 80; f++)
        {
            Engine.Step(1);
            foreach (string name in new[] { "BLU Racer", "YEL Racer", "GRE Racer" })
            {
                Transform racer = Find(name).transform;
                // In every frame, each racer stays more than 9 units ahead of the player.
                Assert.True(racer.position.z > P.transform.position.z + 9);
                // Only the stretch from 26 units into a ring up to its end is checked, and the
                // first ring is left out.
                if (racer.position.z % Scenes.RingLength < 26 || racer.position.z < Scenes.RingLength)
                    continue;
                // Near the end of a ring the racer has turned to the lane of the ring ahead, but
                // for the one frame in ten that picks another lane.
                BarBorder ahead = Rings.FirstOrDefault(r => r.transform.position.z > racer.position.z);
                if (ahead == null)
                    continue;
                // Lanes lie 45 degrees apart, which matches the eight parts of a ring. The angle
                // is wrapped so that 350 against lane 0 counts as 10 degrees off.
                float turn = Mathf.Abs(racer.rotation.eulerAngles.z - 45 * ahead.way);
                checks++;
                if (System.Math.Min(turn, 360 - turn) < 30)
                    inLane++;
            }
        }
        Assert.True(checks > 10 && inLane >= checks * 0.8, inLane + " of " + checks + " in lane");
        Enemy blu = Get<Enemy>("BLU Racer");
        // A racer 30 units behind the player gets its mesh renderer disabled in the next frame.
        blu.transform.position = Z(P.transform.position.z - 30);
        Engine.Step(1);
        Assert.False(blu.Mesh.GetComponent<SkinnedMeshRenderer>().enabled);

        // A pause holds the racers where they are.
        Enemy.flagPause = true;
        Transform yel = Find("YEL Racer").transform;
        float z = yel.position.z;
        Engine.Step(1);
        Assert.Equal(z, yel.position.z);
    }

    [Fact]
    public void Standings_ShowTheFourPlacesWithNameColourAndDistance()
    {
        Load("Game");
        // When the scene loads, the standings list GRE, YEL and BLU ahead of the player.
        Assert.Equal(new[] { "GRE", "YEL", "BLU", "YOU" }, new[] { "1st", "2nd", "3rd", "4th" }.Select(p => Text("Standings/" + p + " Name")));
        Assert.Equal(Mathf.RoundToInt(Find("GRE Racer").transform.position.z).ToString(), Text("Standings/1st Distance"));
        Assert.Equal(new Color(0, 255, 0), Get<Text>("Standings/1st Distance").color);
        // The 3rd Place colour must equal Color32 (0, 111, 255, 255) converted, which is about (0,
        // 0.435, 1, 1).
        Assert.Equal((Color)new Color32(0, 111, 255, 255), Get<Text>("Standings/3rd Place").color);
        // Moved to z 100, the player passes every racer and goes first, and GRE drops to second.
        P.transform.position = Z(100);
        Engine.Step(1);
        Assert.Equal("YOU", Text("Standings/1st Name"));
        Assert.Equal(Mathf.RoundToInt(P.transform.position.z).ToString(), Text("Standings/1st Distance"));
        Assert.Equal(new Color(255, 0, 0), Get<Text>("Standings/1st Name").color);
        Assert.Equal("GRE", Text("Standings/2nd Name"));
    }

    [Fact]
    public void Bonuses_APickupScoresPlaysItsSoundLeavesAFlameAndTheMagnetPullsNearOnes()
    {
        Load("Game", ("MagnetAmount", 1));
        // The bonus is laid 1 unit past the player's collider in the player's own lane, so it is
        // picked up in the next frame.
        GameObject coin = Lane("Bonus Item", P.collider.transform.position.z + 1, P.transform.rotation);
        Engine.Step(1);
        Assert.False(coin);
        Assert.Equal(1, Score.score);
        Assert.True(Named("Bonus Sound(Clone)").Single().GetComponent<AudioSource>().isPlaying);
        Assert.Single(Named("Flame(Clone)"));

        Click("UI", "UseMagnet");
        float z = P.transform.position.z;
        // The near bonus sits in a lane turned 90 degrees and is still pulled. The far one, 40
        // units ahead, stays put, so the pull reaches past 15 units but not as far as 40.
        GameObject near = Lane("Bonus Item", z + 15, Quaternion.Euler(0, 0, 90));
        GameObject far = Lane("Bonus Item", z + 40, P.transform.rotation);
        Engine.Step(1);
        Assert.True(near.transform.position.z < z + 14);
        Assert.Equal(z + 40, far.transform.position.z, 3);
        Engine.Step(10);
        Assert.False(near);
        Assert.Equal(2, Score.score);
    }

    [Fact]
    public void Boosts_UseSpeedAndUseMagnetSpendStockAndDoNothingWhenEmpty()
    {
        Load("Game", ("SpeedAmount", 1), ("MagnetAmount", 1));
        Click("UI", "UseSpeed", 1);
        Assert.Equal(0, PlayerPrefs.GetInt("SpeedAmount"));
        Assert.Equal("0", Text("UI/Speed Stock"));
        Assert.True(BonusGameManager.UnDie);
        Assert.True(P.speed3 > 4);
        Assert.True(Get<Text>("UI/Undie Time").enabled);
        // After 100 frames UnDie is over and the speed bar reads 0.3 to 0.4. After 200 more it is
        // full again.
        Engine.Step(100);
        Assert.False(BonusGameManager.UnDie);
        Image bar = Get<Image>("UI/Speed Bar");
        Assert.InRange(bar.fillAmount, 0.3f, 0.4f);
        Engine.Step(200);
        Assert.Equal(1, bar.fillAmount);
        // With the stock at 0, a further use starts nothing.
        Click("UI", "UseSpeed", 1);
        Assert.False(BonusGameManager.UnDie);

        Click("UI", "UseMagnet", 1);
        Assert.Equal(0, PlayerPrefs.GetInt("MagnetAmount"));
        Assert.Equal("0", Text("UI/Magnet Stock"));
        Assert.True(P.flagMagnitBonus);
        // The flag is cleared by hand, so the next check shows that the use with zero stock does
        // not set it again.
        P.flagMagnitBonus = false;
        Click("UI", "UseMagnet", 1);
        Assert.False(P.flagMagnitBonus);
    }

    [Fact]
    public void Boosts_UseSpeedIsRefusedWhileTheBarRefills()
    {
        Load("Game", ("SpeedAmount", 2));
        Click("UI", "UseSpeed", 150);
        // A second use while the bar is still refilling is refused: one of the two stays in stock
        // and UnDie stays off.
        Click("UI", "UseSpeed", 1);
        Assert.Equal(1, PlayerPrefs.GetInt("SpeedAmount"));
        Assert.False(BonusGameManager.UnDie);
        Engine.Step(200);
        Click("UI", "UseSpeed", 1);
        Assert.Equal(0, PlayerPrefs.GetInt("SpeedAmount"));
    }

    [Fact]
    public void FireBall_RemovesTheRacerAheadInTheLaneAndAddsFiftyPoints()
    {
        Load("Game");
        GameObject blu = Find("BLU Racer");
        P.transform.rotation = blu.transform.rotation;
        // BLU is put 12 units ahead of the collider, in the player's lane.
        blu.transform.position = Z(P.collider.transform.position.z + 12);
        Click("Player", "Shoot", 3);
        Assert.False(blu);
        Assert.Equal(50, Score.score);
        Assert.Equal("50", Text("UI/Score"));
        Assert.Equal("+50", Text("UI/Panel/Plus50(Clone)"));
        Assert.Single(Named("Explosion(Clone)"));
        // Only the racer in the lane is removed; YEL stays.
        Assert.NotNull(Find("YEL Racer"));
    }

    static string FinishIn(int racersAhead, float stopped = 0, int level = 1, params (string key, int value)[] prefs)
    {
        LoadAt(level, "Game", prefs);
        float finish = RunToFinish();
        string[] racers = { "BLU Racer", "YEL Racer", "GRE Racer" };
        for (int i = 0; i < 3; i++)
            Find(racers[i]).transform.position = Z(i < racersAhead ? finish + 10 + stopped + 5 * i : finish - 60 - 5 * i);
        P.transform.position = Z(finish - 10);
        // The player starts 10 units short of the finish and gets 20 frames to cross it.
        Engine.Step(20);
        Assert.True(Player.flagDie);
        // The stars text comes from the Win Panel, "lost" from the Lose Panel, and "none" when
        // neither panel shows.
        return Find("UI/Win Panel").active ? Text("UI/Win Panel/Stars") : Find("UI/Lose Panel").active ? "lost" : "none";
    }

    [Fact]
    public void Finish_GivesStarsByPlaceEndsTheRaceSavesThemAndStopsRacersThere()
    {
        Assert.Equal("2", FinishIn(1, -10));
        Assert.Equal(2, DataBase.GetIntArray("Stars")[1]);
        Transform blu = Find("BLU Racer").transform;
        float z = blu.position.z, playerZ = P.transform.position.z;
        // For ten frames after the finish, the racer stays put with its Enemy disabled, and the
        // player does not move.
        Engine.Step(10);
        Assert.Equal(z, blu.position.z);
        Assert.False(blu.GetComponent<Enemy>().enabled);
        Assert.Equal(playerZ, P.transform.position.z);

        // The last level saves its stars too, and those of the other levels stay.
        Assert.Equal("3", FinishIn(0, 0, 15, ("Starslength", 15), ("Stars3", 3)));
        Assert.Equal(new[] { 3, 3 }, new[] { 3, 15 }.Select(i => DataBase.GetIntArray("Stars")[i]));
    }

    [Fact]
    public void Finish_StarsForEachPlace()
    {
        // Zero to three racers ahead give 3, 2 and 1 stars, and then a loss.
        Assert.Equal(new[] { "3", "2", "1", "lost" }, Enumerable.Range(0, 4).Select(ahead => FinishIn(ahead)));
        Assert.Equal(0, DataBase.GetIntArray("Stars")[1]);
    }

    [Fact]
    public void Score_ShowsThePointsAndKeepsThemAsTheMoneyOfShopsAndRecords()
    {
        Load("Game", ("Score", 100));
        Assert.Equal("100", Text("UI/Score"));
        Lane("Bonus Item", P.collider.transform.position.z + 1, P.transform.rotation);
        Engine.Step(1);
        Assert.Equal("101", Text("UI/Score"));
        Assert.Equal(101, PlayerPrefs.GetInt("Score"));
        // After reloading into Menu, the shop money texts and the top record show the saved 101.
        Reload("Menu");
        Engine.Step(1);
        Assert.Equal("101", Text("Car Shop/Money"));
        Assert.Equal("101", Text("Bonus Shop/Money"));
        Assert.Equal("101", Text("Records/1st"));
    }

    [Fact]
    public void Sweeper_RemovesWhatIsLeftBehindButRacers()
    {
        Load("Game");
        float behind = P.transform.position.z - 200;
        GameObject coin = Lane("Bonus Item", behind, Quaternion.identity);
        GameObject spikes = Lane("Hazard", behind, Quaternion.Euler(0, 0, 90));
        GameObject blu = Find("BLU Racer");
        blu.transform.position = Z(behind);
        // Within two frames, what lies 200 units behind is removed, but the racer moved there is
        // kept.
        Engine.Step(2);
        Assert.False(coin);
        Assert.False(spikes);
        Assert.True(blu);
    }

    [Fact]
    public void Looks_BoardColourShaderValuesAndFadeIn()
    {
        Load("Game", ("Color", 3));
        Assert.Equal(Color.yellow, Get<Renderer>("Player/Model/Board").material.GetColor("_Color"));
        Material model = Get<Renderer>("Player/Model").material;
        Assert.Equal(new Vector4(100, 100, 0, 0), model.GetVector("_NearCurve"));
        Assert.Equal(new Vector4(8000, 8000, 10000, 0), model.GetVector("_FarCurve"));
        Material ring = Rings[0].GetComponent<Renderer>().materials[0];
        Assert.Equal(new Vector4(2000, 1000, 1000, 0), ring.GetVector("_FarCurve"));
        Assert.Equal(0.01f, ring.GetFloat("_Dist"));
        Image fade = Get<Image>("UI/Fade");
        Assert.Equal(1, fade.color.a);
        Engine.Step(100);
        // 155/255 after 100 frames fits a fall of 1/255 a frame, which reaches 0 by frame 255.
        Assert.Equal(155 / 255f, fade.color.a, 3);
        Engine.Step(200);
        Assert.Equal(0, fade.color.a);
    }
}

/*
 * Checks the DataBase array helpers on PlayerPrefs and, in the Game scene, how BarBorder rings
 * choose open lanes and how the level sets their panel count and the finish distance.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class RuleTests
{
    [Fact]
    public void DataBase_ArraysRoundTripThroughPlayerPrefs()
    {
        PlayerPrefs.DeleteAll();
        DataBase.SetIntArray(new[] { 4, 5, 6 }, "I");
        DataBase.AddValueToIntArray("I", 7);
        // 4, 5, 6 gains 7 at the end and loses index 1, leaving 4, 6, 7.
        DataBase.RemoveOneElemenIntArray("I", 1);
        Assert.Equal(new[] { 4, 6, 7 }, DataBase.GetIntArray("I"));
        DataBase.SetBoolArray(new[] { true, false, true }, "B");
        Assert.Equal(new[] { true, false, true }, DataBase.GetBoolArray("B"));
        DataBase.SetStringArray(new[] { "a", "b" }, "S");
        DataBase.AddValueToStringArray("S", "c");
        Assert.Equal(new[] { "a", "b", "c" }, DataBase.GetStringArray("S"));
        DataBase.RemovArray("S");
        // Removal keeps the length of three but empties each entry, while an unset key reads as
        // empty.
        Assert.Equal(new[] { "", "", "" }, DataBase.GetStringArray("S"));
        Assert.Empty(DataBase.GetIntArray("missing"));
    }

    [Fact]
    public void DataBase_RemoveOneElementDropsTheFirstAndTheLast()
    {
        PlayerPrefs.DeleteAll();
        DataBase.SetStringArray(new[] { "a", "b", "c" }, "S");
        DataBase.RemoveOneElemenStringArray("S", 0);
        Assert.Equal(new[] { "b", "c" }, DataBase.GetStringArray("S"));
        DataBase.RemoveOneElemenStringArray("S", 1);
        Assert.Equal(new[] { "b" }, DataBase.GetStringArray("S"));
    }

    [Fact]
    public void BarBorder_WrapsTheLanesAroundTheRing()
    {
        Load("Game");
        bool wrapped = false;
        for (int i = 0; i < 40; i++)
        {
            // Prev is reset with lane 6 before each of the 40 rings, and each ring must open a run
            // from 6 either up through 7, 0, 1 or down towards 3; at least one must cross from 7
            // to 0.
            DataBase.SetBoolArray(new[] { false, false, false, false, false, false, true, false }, "Prev");
            BarBorder.BarCount = 20;
            BarBorder ring = Spawn("Ring", Z(-1000), Quaternion.identity).GetComponent<BarBorder>();
            Engine.Step(1);
            Assert.Equal(6, ring.way);
            int[] open = Enumerable.Range(0, 8).Where(p => ring.Part[p].active).ToArray();
            int[] up = { 6, 7, 0, 1 }, down = { 6, 5, 4, 3 };
            Assert.True(open.All(p => up.Take(open.Length).Contains(p)) || open.All(p => down.Take(open.Length).Contains(p)), string.Join(",", open));
            wrapped |= open.Contains(1);
        }
        Assert.True(wrapped);
    }

    [Fact]
    public void BarBorder_LevelBandsGiveFewerPanels()
    {
        int[] diffs = new[] { 5, 6, 10, 11 }.Select(level => { LoadAt(level, "Game"); return BarBorder.Diff; }).ToArray();
        // Levels 5 and 6 fall in different bands, as do 10 and 11.
        Assert.Equal(new[] { 2, 1, 1, 0 }, diffs);
        BonusGameManager.UnDie = true;
        for (int i = 0; i < 20; i++)
        {
            // The player moves 400 units over 20 frames, and rings past ten ring lengths must each
            // show one to four panels.
            P.position = Z(P.position.z + 20);
            Engine.Step(1);
        }
        Engine.Step(1);
        BarBorder[] late = Engine.Objects.Select(o => o.GetComponent<BarBorder>()).Where(b => b != null && b.gameObject.activeInHierarchy && b.transform.position.z > 10 * Scenes.RingLength).ToArray();
        Assert.NotEmpty(late);
        Assert.All(late, r => Assert.InRange(r.Part.Count(p => p.active), 1, 4));
    }

    static Transform P => Find("Player").transform;

    [Fact]
    public void Generator_LaysTheFinishAfter101SegmentsAtLevel1And201AtLevel5()
    {
        int[] counts = new[] { 1, 5 }.Select(level =>
        {
            LoadAt(level, "Game");
            BonusGameManager.UnDie = true;
            while (Named("Finish(Clone)").Length == 0)
            {
                // The player moves 25 units a frame until a Finish copy appears.
                P.position = Z(P.position.z + 25);
                Engine.Step(1);
            }
            return Generator_v2.BarCount;
        }).ToArray();
        Assert.Equal(new[] { 101, 201 }, counts);
    }
}

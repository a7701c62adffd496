/*
 * Checks the game rules through the Play harness, which exposes the Master object, its saved data
 * and named UI text. One test calls Master's getPositionX and setNextIndex by name and compares
 * them with the lane table. Another slides the character select strip and reads the name shown and
 * the number it snaps to. The others read the select tiers and unlock prices, and walk every route
 * through the 30 course grids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on: the lanes, the character numbers of the strip, the tiers and
// prices, and the course data.
public class RuleTests
{
    // code, x offset from the lane centre at par 0, 0.25 and 0.75 (in 0.16 units), column step.
    static readonly int[][] lanes = {
        new[] { 1, 0, 0, 0, 0 }, new[] { 2, 2, 1, -1, -1 }, new[] { 3, -2, -1, 1, 1 },
        new[] { 4, 0, 0, -1, -1 }, new[] { 5, 0, 0, 1, 1 }, new[] { 6, 2, 1, 0, 0 }, new[] { 7, -2, -1, 0, 0 },
        new[] { 8, 2, 1, 1, 1 }, new[] { 9, -2, -1, -1, -1 }, new[] { 10, 2, 1, -1, -1 },
        new[] { 21, 0, 0, 0, 0 }, new[] { 22, 2, 1, 0, 0 }, new[] { 23, -2, -1, 0, 0 },
        new[] { 41, 0, 0, 0, 0 }, new[] { 42, 2, 1, -1, -1 }, new[] { 43, -2, -1, 1, 1 },
        new[] { 71, 0, 0, 0, 0 }, new[] { 72, 2, 1, 0, 0 }, new[] { 73, -2, -1, 0, 0 },
        new[] { 81, 0, 0, 0, 0 }, new[] { 82, 2, 1, -1, -1 }, new[] { 83, -2, -1, 1, 1 } };

    [Fact]
    public void LaneRulesOfPositionAndNextIndex()
    {
        using (Play play = new Play())
        {
            play.Frames(2);
            chara c = Play.Charas()[0];
            GameObject obj = c.gameObject;
            // With column width 0.64 and a left edge at -3.84, column 6 is centred at 0, so each
            // expected x is the table offset times 0.16.
            float centre = -3.84f + 0.64f * 6;
            foreach (int[] lane in lanes)
            {
                float[] pars = { 0, 0.25f, 0.75f };
                for (int i = 0; i < 3; i++)
                {
                    c.setIndex(1, 6, 10);
                    Assert.Equal(centre + lane[i + 1] * 0.16f, (float)Play.Call(Play.Master, "getPositionX", obj, lane[0], pars[i]), 4);
                }
                // A step of 1 from row 10 leads to row 11 in the same panel, and the column moves
                // by the table's last entry; code 8, for example, gives column 7.
                Play.Call(Play.Master, "setNextIndex", obj, lane[0], 1);
                Assert.Equal(new[] { 1, 6 + lane[4], 11 }, new[] { c.getPanelIndex(), c.getIndexX(), c.getIndexY() });
            }

            // Code 10 follows the character's sideways direction. After setMoveX(1) its offset and
            // step are the mirror of its table row: -2 steps of 0.16 at par 0, and column 7.
            c.setMoveX(1);
            c.setIndex(1, 6, 10);
            Assert.Equal(centre - 0.32f, (float)Play.Call(Play.Master, "getPositionX", obj, 10, 0f), 4);
            Play.Call(Play.Master, "setNextIndex", obj, 10, 1);
            Assert.Equal(7, c.getIndexX());

            c.setIndex(1, 6, 10);
            // Code 61 depends on where the character stands. Placed 0.2 right of centre, it gives
            // 0.1 at par 0.25 and the full 0.2 at par 0.75.
            c.transform.position = new Vector3(centre + 0.2f, 3, 0);
            Assert.Equal(centre + 0.1f, (float)Play.Call(Play.Master, "getPositionX", obj, 61, 0.25f), 4);
            Assert.Equal(centre + 0.2f, (float)Play.Call(Play.Master, "getPositionX", obj, 61, 0.75f), 4);

            // Row 39 is the last row of a panel, so stepping on wraps to row 0 of the panel passed
            // in, here panel 2, keeping column 6.
            c.setIndex(1, 6, 39);
            Play.Call(Play.Master, "setNextIndex", obj, 1, 2);
            Assert.Equal(new[] { 2, 6, 0 }, new[] { c.getPanelIndex(), c.getIndexX(), c.getIndexY() });
        }
    }

    [Fact]
    public void StripPositionGivesCharacterNumberAndSnaps()
    {
        using (Play play = new Play())
        {
            Play.Data.highScore = 1;
            for (int i = 1; i <= 11; i++)
            {
                Play.Data.charaUnlock[i.ToString()] = 1;
            }
            play.ToResult();
            Transform strip = GameObject.FindGameObjectWithTag("charaSelectArea").transform;
            charaParams names = Play.Master.GetComponent<charaParams>();
            // Slots sit 1.5 apart going left: x 0 is character 1 and -1.5 is character 2. The
            // border between characters 2 and 3 lies between -2.2 and -2.3, and -13.6 is still
            // character 10. Past either end, at 0.8 or -14.3, the expected number is 0, meaning an
            // empty name.
            float[] xs = { 0, -1.5f, -2.2f, -2.3f, 0.8f, -13.6f, -14.3f };
            int[] numbers = { 1, 2, 2, 3, 0, 10, 0 };
            for (int i = 0; i < xs.Length; i++)
            {
                strip.position = new Vector3(xs[i], strip.position.y, 0);
                Play.Master.setCharaName();
                Assert.Equal(numbers[i] == 0 ? "" : names.getName(numbers[i]), Play.Text("nameText"));
            }

            charaSelectArea area = strip.GetComponent<charaSelectArea>();
            // Each triple is the start x, the settled x and the chosen number. -3.2 settles on -3
            // (character 3), 1 is pulled back to 0 (character 1), and -17 is pulled to -13.5
            // (character 10).
            foreach (float[] snap in new[] { new[] { -3.2f, -3f, 3 }, new[] { 1f, 0f, 1 }, new[] { -17f, -13.5f, 10 } })
            {
                strip.position = new Vector3(snap[0], strip.position.y, 0);
                // Speed is zeroed so only the fit pull moves the strip, and 30 frames let it
                // settle.
                area.setSpeedX(0);
                area.setFit(true);
                play.Frames(30);
                Assert.Equal(snap[1], strip.position.x, 3);
                Assert.Equal((int)snap[2], Play.Data.tmpCharaNo);
            }
        }
    }

    [Fact]
    public void TiersAndUnlockPrices()
    {
        using (Play play = new Play())
        {
            play.Frames(1);
            Master master = Play.Master;
            // unlockType sets how many characters can be chosen: 10, then 30, then 113 for both
            // types 2 and 3.
            int[] tiers = { 10, 30, 113, 113 };
            for (int type = 0; type < 4; type++)
            {
                Play.Data.unlockType = type;
                Assert.Equal(tiers[type], master.getCharaSelectMax());
            }

            Play.Data.unlockType = 0;
            // Key "11" is unlocked beforehand, yet the count still equals the number of keys 1 to
            // count, so it adds nothing to getUnlockCount.
            Play.Data.charaUnlock["11"] = 1;
            // The price climbs with each unlock and stays at 3000 from the fifth unlock on.
            int[] prices = { 50, 100, 500, 1500, 3000, 3000 };
            for (int count = 1; count <= 6; count++)
            {
                Play.Data.charaUnlock[count.ToString()] = 1;
                Assert.Equal(count, master.getUnlockCount());
                Assert.Equal(prices[count - 1], master.getUnlockPrice());
            }
        }
    }

    [Fact]
    public void EveryWaveIsValid()
    {
        using (Play play = new Play())
        {
            Waves waves = Play.Master.GetComponent<Waves>();
            int[] left = { 2, 4, 9, 42, 82 };
            int[] right = { 3, 5, 8, 43, 83 };
            HashSet<string> seen = new HashSet<string>();
            for (int n = 1; n <= 30; n++)
            {
                int[,] w = waves.waveList(n);
                // Each wave is 40 rows by 13 columns, and the joined cells must not have been seen
                // before, so no two waves repeat.
                Assert.Equal(new[] { 40, 13 }, new[] { w.GetLength(0), w.GetLength(1) });
                Assert.True(seen.Add(string.Join(",", w.Cast<int>())), "wave " + n + " repeats another");
                List<int[]> spawns = new List<int[]>();
                List<int[]> exits = new List<int[]>();
                for (int r = 0; r < 40; r++)
                {
                    for (int c = 0; c < 13; c++)
                    {
                        int code = Math.Abs(w[r, c]);
                        // Codes 41-43 are landing points for 21-23 and codes 81-83 are landing
                        // points for 71-73. Each one must leave a row below and a column to the
                        // right, and have an empty cell above it.
                        if (code > 40 && code < 44 || code > 80 && code < 84)
                        {
                            Assert.True(r < 39 && c < 12 && w[r - 1, c] == 0, "wave " + n + " cell " + r + "," + c);
                            (code < 50 ? spawns : exits).Add(new[] { r, c });
                        }
                    }
                }

                // Walks every character: row, column, last sideways move.
                Queue<int[]> walkers = new Queue<int[]>();
                // The walk starts at row 0, column 6, with a last move of -1. Visits are keyed on
                // all three values, so merging paths and loops are walked only once.
                walkers.Enqueue(new[] { 0, 6, -1 });
                HashSet<string> walked = new HashSet<string>();
                HashSet<int> rows = new HashSet<int>();
                bool leaves = false;
                while (walkers.Count > 0)
                {
                    int[] p = walkers.Dequeue();
                    if (!walked.Add(string.Join(",", p)))
                    {
                        continue;
                    }
                    int code = Math.Abs(w[p[0], p[1]]);
                    Assert.True(code != 0 && code < 90, "wave " + n + " path leaves its panels at " + p[0] + "," + p[1]);
                    rows.Add(p[0]);
                    if (code > 20 && code < 24 || code > 70 && code < 74)
                    {
                        // Codes 21-23 branch to every 41-43 point, while 71-73 jump only to the
                        // first 81-83 point found in row order. The walk restarts there with last
                        // move -1, and the target must lie lower in the grid.
                        List<int[]> targets = code < 50 ? spawns : exits.Take(1).ToList();
                        Assert.NotEmpty(targets);
                        foreach (int[] t in targets)
                        {
                            Assert.True(t[0] > p[0], "wave " + n + " jumps up");
                            walkers.Enqueue(new[] { t[0], t[1], -1 });
                        }
                        continue;
                    }
                    // For example, code 10 reached after a code 3 keeps moving right, but with no
                    // sideways move yet it moves left from the starting -1.
                    int move = left.Contains(code) ? -1 : right.Contains(code) ? 1 : code == 10 ? p[2] : 0;
                    // On the last row the step must land on column 6 for the course to leave the
                    // panel.
                    if (p[0] == 39)
                    {
                        Assert.Equal(6, p[1] + move);
                        leaves = true;
                        continue;
                    }
                    Assert.InRange(p[1] + move, 0, 12);
                    // A straight step keeps the previous sideways move, so a later code 10 can
                    // repeat it.
                    walkers.Enqueue(new[] { p[0] + 1, p[1] + move, move != 0 ? move : p[2] });
                }
                // A wave passes only if some path reaches the exit and the walk touched all 40
                // rows.
                Assert.True(leaves && rows.Count == 40, "wave " + n);
            }
            int[,] first = waves.waveList(1);
            // The first wave opens with a straight code 1 lane down column 6 for its top 20 rows.
            Assert.All(Enumerable.Range(0, 20), r => Assert.Equal(1, first[r, 6]));
        }
    }
}

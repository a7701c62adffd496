/*
 * The bot plays 400 rounds of 50 frames. After each round, every character placed on the grid must
 * sit in columns 0 to 12, and the code of its cell in lineParentDataList, indexed by line parent,
 * row and column, is recorded as a kind.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CourseTests
{
    // The course: a played game goes through many waves, meets every kind of panel, and no
    // character leaves the grid.
    [Fact]
    public void GamePlaysThroughManyWaves()
    {
        using (Play play = new Play())
        {
            HashSet<int> met = new HashSet<int>();
            for (int i = 0; i < 400; i++)
            {
                play.Bot(50);
                int[,,] data = Play.Field<int[,,]>(Play.Master, "lineParentDataList");
                foreach (chara c in Play.Charas())
                {
                    if (c != null && c.getIndexSetFlag())
                    {
                        Assert.InRange(c.getIndexX(), 0, 12);
                        int code = data[c.getPanelIndex(), c.getIndexY(), c.getIndexX()];
                        // Negative codes count as -1, codes below 20 as themselves and larger ones
                        // by their tens, so 47 gives 40.
                        met.Add(code < 0 ? -1 : code < 20 ? code : code / 10 * 10);
                    }
                }
            }
            Assert.True(Play.Field<int>(Play.Master, "stageLoad") > 60);
            // Subset takes the superset first, so every listed kind must have been met.
            Assert.Subset(met, new HashSet<int> { -1, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 20, 40, 60, 70, 80 });
        }
    }
}

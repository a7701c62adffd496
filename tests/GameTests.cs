/*
 * Each test opens a Play session, which starts a scene from random seed 1 in an empty save folder;
 * the scene is the game scene unless another is named. The test then advances the scene with
 * frames, typed taps and presses, or the bot. It checks the outcome through objects found by name
 * or tag, private fields read and set by reflection, and the lines the game printed. Block and
 * coin objects are named block or c followed by line parent, row and column, which ties them to
 * cells of lineParentDataList.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The jobs of the game scene: the title, the start, the course, jumps, blocks, coins, bombs,
// warps, division and union, pause.
public class GameTests
{
    /// <summary>
    /// The tap plays the button sound, but the Master-tagged game scene is not there on that frame;
    /// within ten more frames it has replaced the guide.
    /// </summary>
    [Fact]
    public void TitleTapLoadsGameAfterFade()
    {
        using (Play play = new Play("guide"))
        {
            play.Frames(1);
            play.Do("tap 0 0");
            Assert.Contains("[audio] play button", play.output.ToString());
            Assert.Null(GameObject.FindGameObjectWithTag("Master"));
            play.Frames(10);
            Assert.NotNull(GameObject.FindGameObjectWithTag("Master"));
            Assert.Null(GameObject.Find("Guide"));
        }
    }

    [Fact]
    public void FirstStartSavesDataPlaysMusicAndDropsCharacter()
    {
        using (Play play = new Play())
        {
            play.Frames(1);
            // Forget drops the cached data, so the checks read what the first start wrote to the
            // folder: no points, and character 1 selected and unlocked.
            Play.Forget();
            Assert.Equal(0, Play.Data.point);
            Assert.Equal(1, Play.Data.charaNo);
            Assert.Equal(1, Play.Data.charaUnlock["1"]);
            Assert.Contains("[audio] play bgm_stage (loop)", play.output.ToString());
            chara[] charas = Play.Charas();
            Assert.Single(charas);
            Assert.Equal(0, charas[0].transform.position.x);
            Assert.NotNull(charas[0].getChild());
        }
    }

    [Fact]
    public void CourseIsBuiltFromWaveOneThenDrawnWaves()
    {
        using (Play play = new Play())
        {
            play.Frames(4);
            Waves waves = Play.Master.GetComponent<Waves>();
            int[,,] data = Play.Field<int[,,]>(Play.Master, "lineParentDataList");
            for (int lp = 1; lp <= 3; lp++)
            {
                // Line parent 1 must equal wave 1, and each other line parent must equal one of
                // waves 2 to 30, or First throws. The flat index k covers 40 rows of 13 columns,
                // so k 27 is row 2, column 1.
                int[,] wave = Enumerable.Range(lp == 1 ? 1 : 2, lp == 1 ? 1 : 29).Select(n => waves.waveList(n))
                    .First(w => Enumerable.Range(0, 40 * 13).All(k => w[k / 13, k % 13] == data[lp, k / 13, k % 13]));
                Transform parent = GameObject.Find(lp.ToString()).transform;
                int panels = 0;
                foreach (Transform child in parent)
                {
                    panels += child.gameObject.name == "panel(Clone)" ? 1 : 0;
                }
                int codes = 0;
                for (int r = 0; r < 40; r++)
                {
                    for (int c = 0; c < 13; c++)
                    {
                        int code = wave[r, c];
                        codes += code != 0 ? 1 : 0;
                        // A block object exists exactly where the code is negative, and each
                        // non-zero code has one panel(Clone) child under the line parent's object.
                        Assert.Equal(code < 0, GameObject.Find("block" + lp + "_" + r + "_" + c) != null);
                        // The character has already picked up the first coin.
                        bool coin = code > 0 && code < 20 && (code != 1 || r % 2 == 0) && (lp > 1 || r > 0);
                        // So codes 1 to 19 carry a coin, but code 1 only on even rows: code 1 at
                        // row 3 has none.
                        Assert.Equal(coin, GameObject.Find("c" + lp + "_" + r + "_" + c) != null);
                    }
                }
                Assert.Equal(codes, panels);
            }
        }
    }

    [Fact]
    public void TapJumpsUpToJumpMaxButNotInPauseCorner()
    {
        using (Play play = new Play())
        {
            play.Frames(5);
            chara c = Play.Charas()[0];
            // This tap lands in the pause corner and starts no jump.
            play.Do("tap 3.5 6");
            Assert.False(c.getJumpFlag());
            play.Do("tap 0 0");
            play.Frames(3);
            Assert.True(c.getChild().transform.position.y > c.transform.position.y + 0.2f);
            // After three taps in all, jumpFlag reads 2; the character must then land within 80
            // frames, or Until fails.
            play.Do("tap 0 0");
            play.Do("tap 0 0");
            Assert.Equal(2, Play.Field<int>(c, "jumpFlag"));
            play.Until(() => !c.getJumpFlag(), 80);
        }
    }

    [Fact]
    public void BlockWithoutJumpLosesCharacterAndEndsGame()
    {
        using (Play play = new Play())
        {
            // Left alone, the character is marked deleted at row 25, column 6, before the result
            // screen is up; ToResult waits for that screen, and then no character remains.
            play.Until(() => Play.Charas().Any(c => c.getDelFlag()));
            Assert.Contains("Miss", play.output.ToString());
            chara lost = Play.Charas()[0];
            Assert.True(lost.getIndexY() == 25 && lost.getIndexX() == 6);
            Assert.Null(GameObject.Find("Result(Clone)"));
            play.ToResult();
            Assert.Empty(Play.Charas());
            Assert.Equal(Play.Field<int>(Play.Master, "score").ToString(), Play.Text("nowScoreTextNum"));
        }
    }

    [Fact]
    public void CoinAddsItsValueTimesStageMultiplier()
    {
        using (Play play = new Play())
        {
            play.Frames(20);
            chara c = Play.Charas()[0];
            // This is the next even row at least one ahead: index 7 gives 8, index 8 gives 10.
            int row = c.getIndexY() + 2 - c.getIndexY() % 2;
            coin ten = GameObject.Find("c1_" + row + "_6").GetComponent<coin>();
            ten.setQty(10);
            Play.SetField(Play.Master, "stageLoad", 35);
            int before = 0;
            // before keeps the score from the last check at which the coin still existed. With
            // quantity 10 at stageLoad 35 the pick-up adds 40, a multiplier of 4.
            play.Until(() =>
            {
                if (ten != null)
                {
                    before = Play.Field<int>(Play.Master, "score");
                }
                return ten == null;
            });
            Assert.Equal(before + 40, Play.Field<int>(Play.Master, "score"));
        }
    }

    [Fact]
    public void BombClearsBlocksOfItsLineParent()
    {
        using (Play play = new Play())
        {
            play.Frames(10);
            int row = Play.Charas()[0].getIndexY() + 3;
            // This makes the row odd, so 10 and 11 both give 11. The bomb is placed at the coin
            // one row up in column 6.
            row += 1 - row % 2;
            GameObject prefab = (GameObject)Resources.Load("Prefabs/bom");
            GameObject bom = (GameObject)Object.Instantiate(prefab, GameObject.Find("c1_" + (row - 1) + "_6").transform.position, prefab.transform.rotation);
            bom.name = "bom1_" + row + "_6";
            int before = 0;
            play.Until(() =>
            {
                if (bom != null)
                {
                    before = Play.Field<int>(Play.Master, "score");
                }
                return bom == null;
            });
            // The bomb adds 2 and removes the blocks at rows 25 and 33 of column 6; cell 25 turns
            // positive.
            Assert.Equal(before + 2, Play.Field<int>(Play.Master, "score"));
            Assert.Null(GameObject.Find("block1_25_6"));
            Assert.Null(GameObject.Find("block1_33_6"));
            Assert.True(Play.Field<int[,,]>(Play.Master, "lineParentDataList")[1, 25, 6] > 0);
        }
    }

    [Fact]
    public void WarpMovesCharacterToExitCell()
    {
        using (Play play = new Play())
        {
            // The test wave is set before the frames that build the course. The warp begins at
            // line parent 2, row 12, column 6.
            Play.SetField(Play.Master, "testWave", 5);
            play.Frames(2);
            chara c = Play.Charas()[0];
            play.BotUntil(() => c.getWarpFlag());
            Assert.Equal(new[] { 2, 12, 6 }, new[] { c.getPanelIndex(), c.getIndexY(), c.getIndexX() });
            play.BotUntil(() => !c.getWarpFlag());
            Assert.Equal(new[] { 2, 13, 2 }, new[] { c.getPanelIndex(), c.getIndexY(), c.getIndexX() });
            // Columns are 0.64 apart from -3.84 at column 0, so column 2 is -2.56 and column 6 is
            // 0, the start x.
            Assert.Equal(-3.84f + 0.64f * 2, c.transform.position.x, 3);
        }
    }

    [Fact]
    public void DivisionMakesCharactersOnSpawnCellsAndUnionLeavesOne()
    {
        using (Play play = new Play())
        {
            Play.SetField(Play.Master, "testWave", 4);
            play.Frames(2);
            chara first = Play.Charas()[0];
            // With testWave 4 the first character is destroyed when it divides, and one more frame
            // places the two new ones at columns 5 and 7.
            play.BotUntil(() => first == null);
            play.Bot(1);
            chara[] split = Play.Charas();
            Assert.Equal(new[] { 5, 7 }, split.Select(c => c.getIndexX()).OrderBy(x => x));
            // Once one split character is destroyed, a single character is left at line parent 2,
            // row 23, column 6, and the union sound follows a frame later.
            play.BotUntil(() => split.Any(c => c == null));
            chara[] left = Play.Charas();
            Assert.Single(left);
            Assert.Equal(new[] { 2, 23, 6 }, new[] { left[0].getPanelIndex(), left[0].getIndexY(), left[0].getIndexX() });
            play.Bot(1);
            Assert.Contains("[audio] play union", play.output.ToString());
        }
    }

    [Fact]
    public void PauseShowsOverlayFreezesJumpsAndResumes()
    {
        using (Play play = new Play())
        {
            play.Frames(5);
            chara c = Play.Charas()[0];
            play.Do("tap 0 0");
            // While paused, the overlay, the retry button and the pause sign show. A tap leaves
            // jumpFlag at 1, and neither the root nor its child moves until a second press resumes
            // the game.
            play.Do("press ButtonPause");
            Assert.NotNull(GameObject.Find("Black"));
            Assert.NotNull(GameObject.Find("ButtonRetry"));
            Assert.NotNull(GameObject.Find("Pause"));
            Vector3 root = c.transform.position;
            float y = c.getChild().transform.position.y;
            play.Frames(10);
            play.Do("tap 0 0");
            Assert.Equal(1, Play.Field<int>(c, "jumpFlag"));
            Assert.Equal(y, c.getChild().transform.position.y);
            Assert.Equal(root.y, c.transform.position.y);
            play.Do("press ButtonPause");
            Assert.Null(GameObject.Find("Black"));
            play.Frames(2);
            Assert.NotEqual(y, c.getChild().transform.position.y);
            Assert.NotEqual(root.y, c.transform.position.y);
        }
    }
}

/*
 * Each test starts a Play session and usually turns the save data into a returning player. It then
 * lets the game run to the result screen, presses buttons with Play.Do, and checks PlayerData
 * fields, result texts and the lines printed for the social, ads, share and URL calls. Setting
 * Master's score after a character is lost and before ToResult fixes the score that the result
 * screen uses.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The jobs of the result screen and what is kept between games.
public class ResultTests
{
    // A player who has played before, so that the first-run setup leaves the data alone.
    static void Returning(int charaNo = 1)
    {
        Play.Data.highScore = 1;
        Play.Data.charaNo = charaNo;
        Play.Data.charaUnlock["1"] = 1;
        Play.Data.charaUnlock[charaNo.ToString()] = 1;
        // Dates of today, a cleared mission and an ads count of 5 keep the daily mission and the
        // gift button off; tests reset one of these to see it.
        Play.Data.dmDate = Play.Today;
        Play.Data.dmClear = true;
        Play.Data.adsDate = Play.Today;
        Play.Data.adsCount = 5;
    }

    /// <summary>
    /// With the score forced to 200, character 1 earns 200 points, 29 earns 210 and 74 earns 220.
    /// Added to the 7 already held, that gives 207, 217 and 227. With debugFlag on, no score
    /// reaches the leaderboard.
    /// </summary>
    [Theory]
    [InlineData(1, 200, false)]
    [InlineData(29, 210, false)]
    [InlineData(74, 220, true)]
    public void ResultAddsPointsWithBonusAndSendsScore(int charaNo, int points, bool debug)
    {
        using (Play play = new Play())
        {
            Returning(charaNo);
            Play.Data.point = 7;
            SavableSingleton<GlobalFlag>.Instance.debugFlag = debug;
            play.Until(() => Play.Charas().Any(c => c.getDelFlag()));
            Play.SetField(Play.Master, "score", 200);
            play.ToResult();
            int score = 200;
            Assert.Equal(7 + points, Play.Data.point);
            // The high score of 1 is replaced by 200.
            Assert.Equal(score, Play.Data.highScore);
            Assert.Equal(score.ToString(), Play.Text("nowScoreTextNum"));
            Assert.Equal(score.ToString(), Play.Text("highScoreTextNum"));
            Assert.Equal(Play.Data.point.ToString(), Play.Text("pointText"));
            Assert.Null(GameObject.Find("scoreText"));
            Assert.Equal(!debug, play.output.ToString().Contains("[social] score " + score + " to LEADERBOARD_ID"));
        }
    }

    /// <summary>
    /// Dragging from x 0 to -1.5 reaches character 2, still locked, so the name shows as question
    /// marks and retry keeps character 1. Dragging to -3 reaches character 3, which is unlocked, so
    /// retry picks it and spawns it 12 frames later.
    /// </summary>
    [Theory]
    [InlineData("-1.5", 2, "？？？", 1)]
    [InlineData("-3", 3, "キラタマ", 3)]
    public void StripDragSelectsAndRetryKeepsOnlyUnlocked(string x, int selected, string name, int charaNo)
    {
        using (Play play = new Play())
        {
            Returning();
            Play.Data.charaUnlock["3"] = 1;
            play.ToResult();
            Assert.Equal("シラタマ", Play.Text("nameText"));
            play.Do("drag 0 0.5 " + x + " 0.5");
            play.Frames(20);
            Assert.Equal(name, Play.Text("nameText"));
            Assert.Equal(selected, Play.Data.tmpCharaNo);
            play.Do("press ButtonResultRetry");
            Assert.Equal(charaNo, Play.Data.charaNo);
            play.Frames(12);
            Assert.NotNull(GameObject.Find("Tama" + charaNo + "(Clone)"));
        }
    }

    /// <summary>
    /// With only character 1 unlocked the price is 50 and the type 0. With characters 1 to 9
    /// unlocked it costs 3000 and has type 1, and the single added key, above 9 and at most 10,
    /// must be 10.
    /// </summary>
    [Theory]
    [InlineData(1, 50, 0)]
    [InlineData(9, 3000, 1)]
    public void UnlockPaysPriceForRandomLockedCharacterOfTier(int unlocked, int price, int unlockType)
    {
        using (Play play = new Play())
        {
            Returning();
            for (int i = 1; i <= unlocked; i++)
            {
                Play.Data.charaUnlock[i.ToString()] = 1;
            }
            Play.Data.point = 5000;
            play.ToResult();
            int point = Play.Data.point;
            play.Do("press ButtonUnlock");
            Assert.Equal(point - price, Play.Data.point);
            string[] added = Play.Data.charaUnlock.Keys.Where(k => int.Parse(k) > unlocked).ToArray();
            Assert.Single(added);
            Assert.InRange(int.Parse(added[0]), 2, 10);
            Assert.Equal(unlockType, Play.Data.unlockType);
            play.Frames(20);
            Assert.Equal(int.Parse(added[0]), Play.Data.tmpCharaNo);
            // After 20 frames the strip shows the new character and the unlock text shows the next
            // price.
            Assert.Equal(Play.Master.getUnlockPrice().ToString(), Play.Text("unlockText"));
        }
    }

    [Fact]
    public void DailyMissionIsNewEachDayWithinItsRange()
    {
        using (Play play = new Play())
        {
            Returning();
            Play.Data.highScore = 400;
            // An empty date forces a new uncleared mission for today; ranges is indexed by dmCase,
            // so case 0 asks for 300 to 500.
            Play.Data.dmDate = "";
            play.ToResult();
            Assert.Equal(Play.Today, Play.Data.dmDate);
            Assert.False(Play.Data.dmClear);
            Assert.NotNull(GameObject.Find("dailyMission"));
            int[][] ranges = { new[] { 300, 500 }, new[] { 1, 2 }, new[] { 10, 20 }, new[] { 50, 100 }, new[] { 3, 5 } };
            Assert.InRange(Play.Data.dmMax, ranges[Play.Data.dmCase][0], ranges[Play.Data.dmCase][1]);
            play.Frames(100);
            play.Do("press ButtonBatsu");
            Assert.Null(GameObject.Find("dailyMission"));
        }
    }

    [Fact]
    public void DailyMissionCountsGameAndClearRewardsNineHundred()
    {
        using (Play play = new Play())
        {
            Returning();
            Play.Data.dmClear = false;
            Play.Data.dmCase = 0;
            Play.Data.dmMax = 15;
            Play.Data.dmTmpNow = 5;
            play.ToResult();
            int score = Play.Field<int>(Play.Master, "score");
            // In case 0 the game's score is added to the progress, so 5 plus the score; clearing
            // then pays 900 and closes the window.
            Assert.Equal(5 + score, Play.Data.dmTmpNow);
            play.Frames(100);
            int point = Play.Data.point;
            play.Do("press ButtonDmClear");
            Assert.Equal(point + 900, Play.Data.point);
            Assert.True(Play.Data.dmClear);
            Assert.Null(GameObject.Find("dailyMission"));
        }
    }

    [Fact]
    public void LoginBonusAddsNineHundredAndStoresDate()
    {
        using (Play play = new Play())
        {
            Returning();
            // An empty gift date shows the button, and pressing it pays 900, stores today and
            // hides the button.
            Play.Data.adsDate = "";
            play.ToResult();
            int point = Play.Data.point;
            play.Do("press ButtonGift");
            Assert.Equal(point + 900, Play.Data.point);
            Assert.Equal(Play.Today, Play.Data.adsDate);
            Assert.Null(GameObject.Find("ButtonGift"));
        }
    }

    [Theory]
    [InlineData(true, 1, true)]
    [InlineData(true, 2, false)]
    [InlineData(false, 1, false)]
    public void GiftShowsWhenVideoReadyAndCountRunOut(bool ready, int adsCount, bool shown)
    {
        using (Play play = new Play())
        {
            Returning();
            Play.Data.adsCount = adsCount;
            if (!ready)
            {
                // A failed lookup of the ad object counts as no video ready. The gift shows only
                // when that object is found and adsCount is 1, and the count is then redrawn
                // between 4 and 6.
                GameObject.Find("AdfurikunMovieRewardUtility").name = "gone";
            }
            play.ToResult();
            Assert.Equal(shown, GameObject.Find("ButtonGift") != null);
            if (shown)
            {
                Assert.InRange(Play.Data.adsCount, 4, 6);
                int point = Play.Data.point;
                play.Do("press ButtonGift");
                Assert.Contains("[ads] reward video watched", play.output.ToString());
                Assert.Equal(point + 900, Play.Data.point);
            }
        }
    }

    /// <summary>
    /// Score 1000 with 30 characters unlocked and unlockType 1 reports achievements 1, 2, 4 and 5
    /// but not 3 or 6; with debugFlag on, nothing social is printed.
    /// </summary>
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void LeaderboardAndAchievementsAtThresholds(bool debug)
    {
        using (Play play = new Play())
        {
            Returning();
            Play.Data.unlockType = 1;
            for (int i = 1; i <= 30; i++)
            {
                Play.Data.charaUnlock[i.ToString()] = 1;
            }
            SavableSingleton<GlobalFlag>.Instance.debugFlag = debug;
            play.Until(() => Play.Charas().Any(c => c.getDelFlag()));
            Play.SetField(Play.Master, "score", 1000);
            play.ToResult();
            play.Do("press ButtonRanking");
            play.Do("press ButtonAchievement");
            string output = play.output.ToString();
            foreach (int id in new[] { 1, 2, 4, 5 })
            {
                // The trailing space keeps ACHIEVEMENT_ID_1 from matching ACHIEVEMENT_ID_10.
                Assert.Equal(!debug, output.Contains("[social] achievement ACHIEVEMENT_ID_" + id + " "));
            }
            Assert.DoesNotContain("ACHIEVEMENT_ID_3 ", output);
            Assert.DoesNotContain("ACHIEVEMENT_ID_6 ", output);
            // The board screen prints each kept board with its score, so this shows the 1000 was
            // reported.
            Assert.Equal(!debug, output.Contains("[social] leaderboard: LEADERBOARD_ID "));
            Assert.Equal(!debug, output.Contains("[social] achievements: "));
        }
    }

    [Fact]
    public void ShareSendsScreenshotAndScoreAndReviewOpensStore()
    {
        using (Play play = new Play())
        {
            Returning();
            play.ToResult();
            GameObject.Find("ButtonShare(Clone)").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            // Single requires exactly one PNG in persistentDataPath after the share click.
            string image = Directory.GetFiles(Application.persistentDataPath, "*.png").Single();
            // On a phone the screenshot is written some frames later: the share waits for it.
            File.Delete(image);
            play.Frames(3);
            Assert.DoesNotContain("[share] ", play.output.ToString());
            // Writing the file again under the same name lets the share go on, with the score
            // text, the appID store link and the image path at the end.
            Application.CaptureScreenshot(Path.GetFileName(image));
            play.Frames(1);
            Assert.True(new FileInfo(image).Length > 0);
            string appID = Play.Field<string>(Play.Master, "appID");
            string shared = play.output.ToString().Split('\n').Single(line => line.StartsWith("[share] "));
            Assert.Contains("スコア" + Play.Text("nowScoreTextNum") + "を記録！ https://play.google.com/store/apps/details?id=" + appID + " ", shared);
            Assert.EndsWith(image, shared);
            play.Do("press ButtonReview");
            Assert.Contains("[url] market://details?id=" + appID, play.output.ToString());
        }
    }

    [Fact]
    public void ProgressIsThereAfterStartingAgain()
    {
        using (Play play = new Play())
        {
            play.ToResult();
            int highScore = Play.Data.highScore;
            int point = Play.Data.point;
            Assert.True(highScore > 0);
            play.Restart();
            Assert.Equal(highScore, Play.Data.highScore);
            Assert.Equal(point, Play.Data.point);
            // Restart forgets the cached data and loads the game scene again: the values come back
            // from the folder, and the first-start line is printed once only.
            Assert.Single(play.output.ToString().Split('\n'), line => line == "first data set");
        }
    }

    [Theory]
    [InlineData(90, "タマーメイド", 5, 1.5f, 0.05f, 0.8f, -0.18f)]
    [InlineData(8, "タマミドリ", 2, 1.8f, 0.1f, 0.8f, -0.162f)]
    [InlineData(4, "ウオタマ", 2, 2.0f, 0.1f, 0.96f, -0.18f)]
    public void CharacterParametersChangeItsJump(int charaNo, string name, int jumpMax, float jumpPow, float gadj, float dt, float defG)
    {
        using (Play play = new Play())
        {
            // Each character's parameters reach its spawned chara: 90 jumps up to 5 times with
            // power 1.5, and 4 has power 2.0 and dt 0.96.
            Returning(charaNo);
            play.Frames(3);
            chara c = Play.Charas()[0];
            Assert.Equal(name, Play.Master.GetComponent<charaParams>().getName(charaNo));
            Assert.Equal(jumpMax, Play.Field<int>(c, "jumpMax"));
            Assert.Equal(jumpPow, Play.Field<float>(c, "jumpPow"), 4);
            Assert.Equal(gadj, Play.Field<float>(c, "gadj"), 4);
            Assert.Equal(dt, Play.Field<float>(c, "dt"), 4);
            Assert.Equal(defG, Play.Field<float>(c, "defG"), 4);
        }
    }
}

/*
 * Runs one play session of a vertically scrolling grid game and the result screen that follows it,
 * all from this one MonoBehaviour. Update only latches mouse or touch input. FixedUpdate consumes
 * that input and, while a game is running and not paused, loads waves into three recycled line
 * parents (setStage), moves every chara through their cell grids (charaController) and shows the
 * score. When no chara is left, resultDraw builds the result screen once, and dailyMission then
 * runs on every step. Saved progress lives in the PlayerData singleton and is saved after each
 * change. Many UI objects are found again by the names given when they were created, so those
 * names must match wherever they are used.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using LitJson;

/// <summary>
/// Public methods such as unlock, dailyMissionClear and setAdsReward look up result-screen objects
/// by name (pointText, unlockText, Canvas), so they depend on resultDraw having built that screen
/// first.
/// </summary>
public class Master : MonoBehaviour
{
    // セットフラグ
    private bool setFlag = false;
    // ボタンを上げたタイミング
    private bool buttonUpTiming = false;
    // ボタン押してるか
    private bool buttonDown = false;
    // ボタンを押したタイミング
    private bool buttonDownTiming = false;
    // セレクトシーンのスクロールのフラグ
    private bool selectScrollFlag = false;
    // セレクトシーンのスクロール開始点
    private Vector3 scrollStart = new Vector3();
    // スクロールを止めているフラグ
    private bool scrollStop = false;
    /// <summary>
    /// Collects, during one charaController pass, whether any chara is warping, or is jumping or
    /// warping on a warp cell. It is copied into scrollStop only at the end of the pass, so the
    /// halt applies to the next step's scroll and chara movement.
    /// </summary>
    private bool scrollStopTmp = false;
    // ハイスコア更新フラグ
    private bool scoreUpdateFlag = false;
    // ゲーム開始フラグ
    private bool gameStart = true;
    // エンドフラグのセット
    private bool endSetFlag = false;
    // スクロールフラグ
    private bool scrollFlag = false;
    // キャラのインデックス
    private int charaIndex = 0;
    // ポーズフラグ
    private bool pause = false;
    // 画面タッチ位置情報代入用
    private Vector3 touchPos;
    // キャラサイズ
    private float size = 0.64f;
    // 画面XY軸の限界
    private float displayXLimit = 4.23f;
    /// <summary>
    /// Top of the play area in world units. The first chara spawns 0.5 above it, and the first line
    /// parent's top edge is placed at the same height, 7.413.
    /// </summary>
    private float displayYLimit = 6.913f;
    // カメラ内XY軸での限界
    private float xLimit = 3.84f;
    /// <summary>
    /// 12.8 is also one line parent's drawn height (lpHeight × bend), which holds its 40 rows of
    /// size × bend = 0.32 each. A parent is recycled once its top passes yLimit × 3.5 × bend =
    /// 22.4. The xLimit above is half the grid width, so column m is centred at -xLimit + size × m,
    /// from -3.84 for column 0 to 3.84 for column 12.
    /// </summary>
    private float yLimit = 12.8f;
    // LPのY軸のサイズ
    private float lpHeight = 25.6f;
    // マスターキャラのY軸
    private float masterCharaY = 3f;

    // 最小と最大のインデックス用
    private int minIndexX = 0;
    private int minIndexY = 0;
    private int maxIndexX = 12;
    /// <summary>
    /// Grid bounds are inclusive: 13 columns (0–12) and 40 rows (0–39) per line parent.
    /// lineParentDataList is sized one past each maximum.
    /// </summary>
    private int maxIndexY = 39;

    // **************************************************************************************************
    // ゲーム内の設定値
    // LPの移動スピード
    private float speed = -0.07f;
    // LPの配列
    private int lineParentMin = 1;
    /// <summary>
    /// Line parents use slots 1 to 3, and nowParent cycles 1, 2, 3, 1. Slot 0 of lineParentList and
    /// lineParentDataList is allocated but this class's loops never fill it.
    /// </summary>
    private int lineParentMax = 3;
    // LPの歪み
    private float bend = 0.5f;
    // キャラが角にいる場合のスピードの高速化
    private float cameraFitSpeed = 0.1f;
    // キャラの速さ上げている時も速くならない様にする
    private float slowMax = 1.2f;

    // ユニットの解放数
    private int charaUnlock1 = 10;
    private int charaUnlock2 = 30;
    /// <summary>
    /// getCharaSelectMax maps PlayerData.unlockType 0, 1, and 2 or higher to these three counts of
    /// selectable characters.
    /// </summary>
    private int charaUnlock3 = 113;
    // ユニットの解放コスト
    private int unlockPrice1 = 50;
    /// <summary>
    /// getUnlockPrice picks one of these from how many characters in the current range are already
    /// unlocked. One or fewer costs unlockPrice1; two, three and four cost prices 2 to 4; five or
    /// more cost unlockPrice5.
    /// </summary>
    private int unlockPrice2 = 100;
    private int unlockPrice3 = 500;
    private int unlockPrice4 = 1500;
    private int unlockPrice5 = 3000;
    // 背景色変換のインターバル
    private int bgColorOnce = 1000;
    /// <summary>
    /// The background colour is held for bgColorOnce fixed steps and then blended to the next
    /// colour over bgColorSpeed steps.
    /// </summary>
    private int bgColorSpeed = 100;

    // ステージ生成用
    private GameObject[] lineParentList = new GameObject[0];
    /// <summary>
    /// Both arrays start empty, and setStage allocates them on its first call; a zero length is the
    /// sign that this has not happened yet. The data list is indexed [slot, row, column]. A cell's
    /// absolute value is the panel type, and a negative value means a block sits on that panel.
    /// </summary>
    private int[,,] lineParentDataList = new int[0, 0, 0];

    // キャラの現在のスピード
    private float nowSpeed = 0;
    // キャラ番目のスピード
    private float charaSpeed = 0;
    // スコア
    private int score = 0;
    // 連続ボーナス
    private int combo = 0;
    // ステージカウント用 初期0
    private int stage = 0;
    // ステージロード用
    private int stageLoad = 0;
    // ラインが表示される位置
    private float lineEndY = 0;
    // ネクストライン番目
    private int nowParent = 0;
    // 背景色
    private int bgColorIndex = 0;
    /// <summary>
    /// bgColorIndex selects one of four colour transitions (0–3) and wraps around. bgColorCount
    /// counts fixed steps inside the current transition.
    /// </summary>
    private int bgColorCount = 0;

    // 追加変数 ************************************************************************************************
    // AppID
    private string appID = "nz.co.quanefen.app036";
    // テスト用
    private int testWave = 0;
    // ウェーブの最大数
    private int waveMax = 30;
    // 広告読み込み用
    private bool adfurikunIMovieOK = false;
    // 何回に一度広告を見られるかのランダム数
    private int adsCountMaxMin = 4;
    /// <summary>
    /// adsCount is refilled with a random value from adsCountMaxMin to adsCountMaxMax inclusive (4
    /// to 6). The integer Random.Range excludes its upper bound, which is why +1 is added where it
    /// is used.
    /// </summary>
    private int adsCountMaxMax = 6;
    // GooglePlayゲームIDアチーブメント
    private string aID1 = "ACHIEVEMENT_ID_1";
    /// <summary>
    /// Achievement ids reported by achievement(): the first three are for score thresholds and the
    /// last three for unlocked-character thresholds.
    /// </summary>
    private string aID2 = "ACHIEVEMENT_ID_2";
    private string aID3 = "ACHIEVEMENT_ID_3";
    private string aID4 = "ACHIEVEMENT_ID_4";
    private string aID5 = "ACHIEVEMENT_ID_5";
    private string aID6 = "ACHIEVEMENT_ID_6";

    // デイリーミッション用
    private bool dmSet = false;
    /// <summary>
    /// Number of steps dailyMission waits, once counting is allowed, before the progress number
    /// starts to climb.
    /// </summary>
    private int dmStay = 10;
    /// <summary>
    /// The count-up advances by (new − old) / dmCountSpeed per step, so it reaches the new total in
    /// about 40 steps whatever the gain.
    /// </summary>
    private int dmCountSpeed = 40;
    /// <summary>
    /// Saved mission progress from before this run's gain was added. It is where the count-up
    /// starts, and it decides whether the target had already been reached.
    /// </summary>
    private int dmTmpCountOld = 0;
    /// <summary>
    /// Float value shown during the count-up; it is floored for display.
    /// </summary>
    private float dmTmpCount = 0;
    /// <summary>
    /// True while the shown number is still climbing. Once it reaches the saved progress,
    /// dailyMission switches to the cleared or auto-close handling.
    /// </summary>
    private bool dmCountFlag = true;
    /// <summary>
    /// Makes the cleared-panel rebuild, or the not-cleared bookkeeping, happen only once per
    /// result.
    /// </summary>
    private bool dmClearSet = false;
    // カウントの処理用
    private int dmCaseCount0 = 0;
    /// <summary>
    /// Per-run counters filled during play and read once by dailyMission. Case 0 receives the
    /// bonus-adjusted score, case 1 bombs triggered, case 2 division or warp panels used, and case
    /// 3 blocks passed while jumping.
    /// </summary>
    private int dmCaseCount1 = 0;
    private int dmCaseCount2 = 0;
    private int dmCaseCount3 = 0;
    /// <summary>
    /// Keeps one jumped block from adding to dmCaseCount3 more than once. It is cleared when
    /// charaController records a chara's row progress before the middle of a row.
    /// </summary>
    private bool dmTmpFlag = false;

    /// <summary>
    /// dailyMissionClose and dailyMissionClear do nothing until this is true, which keeps the panel
    /// open while the progress number is still counting.
    /// </summary>
    private bool dmCloseFlag = false;
    /// <summary>
    /// Steps to wait before an uncleared mission panel closes itself.
    /// </summary>
    private int dmCloseCount = 40;

    /// <summary>
    /// dmAutoClose turns false after the automatic close fires, so it fires once. dmAutoCloseFlag
    /// is false when today's mission was just created; that panel gets a close button and stays
    /// open instead.
    /// </summary>
    private bool dmAutoClose = true;
    private bool dmAutoCloseFlag = true;

    // デイリーミッション見る用
    private bool dmViewFlag = false;


    // Use this for initialization
    void Start()
    {
        // リワード広告のリロード
        GameObject obj = GameObject.Find("AdfurikunMovieRewardUtility");
        // The reward-video utility may be missing from the scene, in which case the reload is
        // skipped.
        if (obj != null)
        {
            // リワード広告を再読み込み（もし忘れていた場合は再度呼ぶ）
            AdfurikunMovieRewardUtility adfurikunMRU = obj.GetComponent<AdfurikunMovieRewardUtility>();
            adfurikunMRU.reloadMovieReward();
        }

        // Activates the Play Games platform as the Social backend before any leaderboard or
        // achievement call in this class.
        PlayGamesPlatform.Activate();

        // BGMスタート
        SingletonMonoBehaviour<AudioManager>.Instance.StopBGM();
        SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM("bgm_stage");

        // データが無い場合は作る
        if (SavableSingleton<PlayerData>.Instance.charaNo == 0)
        {
            // charaNo 0 is treated as "no save yet". A new save starts with character 1 selected
            // and unlocked, zero high score and points, and unlock tier 0, and is saved at once.
            Debug.Log("first data set");
            SavableSingleton<PlayerData>.Instance.highScore = 0;
            SavableSingleton<PlayerData>.Instance.point = 0;
            SavableSingleton<PlayerData>.Instance.charaNo = 1;
            SavableSingleton<PlayerData>.Instance.tmpCharaNo = 1;

            // unlockType
            // 0: 10個まで
            // 1: 30まで
            // 2: 113まで
            // 3: 全て解放済み

            SavableSingleton<PlayerData>.Instance.unlockType = 0;

            // charaUnlock is keyed by the character number as a string. This class only checks
            // whether a key is present.
            SavableSingleton<PlayerData>.Instance.charaUnlock["1"] = 1;
            SavableSingleton<PlayerData>.Instance.Save();
        }

        // キャラを作成する
        setChara(0, displayYLimit + 0.5f);
    }


    // 主にクリック処理
    void Update()
    {
        // 特定の位置から下の部分はクリック連打できるのでUpdateで処理し、移動などはFixedで処理
        crickController();
    }


    // 全般的に処理するので、10フレームで一回の判定はしない様にする
    void FixedUpdate()
    {
        if (!setFlag)
        {
            setFlag = true;
        }
        // charaController sets gameStart to false when no chara is left. endSetFlag makes the
        // result screen build exactly once.
        if (!gameStart && !endSetFlag)
        {
            endSetFlag = true;

            resultDraw();
        }

        // Stage building, chara movement and the score display run only while playing and
        // unpaused. Pausing therefore freezes scrolling and grid logic, but input below is still
        // consumed.
        if (gameStart && !pause)
        {
            // ステージ作成
            setStage();

            // キャラ全体の移動速度や挙動
            charaController();

            drawController();
        }

        // クリック予約がある場合はキャラの作成。拡散とか
        crickControllerFix();


        // 終了後の処理
        if (endSetFlag)
        {
            // Runs on every fixed step after the game ends. The first call builds the mission
            // panel; later calls drive the count-up and closing.
            dailyMission();
        }
    }


    // キャラ作成
    GameObject setChara(float cpx, float cpy)
    {
        // Each chara is two objects: the logic prefab carrying the chara component, and an image
        // prefab chosen by PlayerData.charaNo and attached to it with setChild.
        GameObject charaPrefab = Resources.Load("Prefabs/chara") as GameObject;
        GameObject charaObj = (GameObject)Instantiate(charaPrefab, new Vector3(cpx, cpy, 0), charaPrefab.transform.rotation);
        chara _chara = charaObj.GetComponent<chara>();
        _chara.setPosY(charaObj.transform.position.y);
        // charaIndex gives each chara a distinct index in creation order. The union panel compares
        // these to tell a chara apart from the others.
        _chara.setCharaIndex(charaIndex);
        charaIndex++;

        GameObject charaImgPrefab = Resources.Load("Prefabs/Tama/Tama" + SavableSingleton<PlayerData>.Instance.charaNo) as GameObject;
        GameObject charaImgObj = (GameObject)Instantiate(charaImgPrefab, new Vector3(cpx, cpy, 0), charaImgPrefab.transform.rotation);
        charaImg _charaImg = charaImgObj.GetComponent<charaImg>();

        // 紐付け
        _chara.setChild(charaImgObj);

        // division uses the returned object to start each new chara's warp-in.
        return charaObj;
    }


    // リザルトの描写
    void resultDraw()
    {
        SingletonMonoBehaviour<AudioManager>.Instance.StopBGM();
        SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM("bgm_result");

        // The character bonus only changes the points added to the saved total and the case 0
        // mission progress; the leaderboard, high score and shown score use the raw score.
        // Character 29 gets +5% with integer division (57 → 5985 / 100 = 59). Character 74 gets
        // +10%, floored (57 → 62.7 → 62).
        int charaScore = score;
        if (SavableSingleton<PlayerData>.Instance.charaNo == 29)
        {
            charaScore = score * 105 / 100;
        }
        else if (SavableSingleton<PlayerData>.Instance.charaNo == 74)
        {
            charaScore = Mathf.FloorToInt(score * 1.1f);
        }

        // total データ
        SavableSingleton<PlayerData>.Instance.point += charaScore;

        // デイリーミッション用
        dmCaseCount0 = charaScore;

        // ボード送信
        sendScore(score);

        // ハイスコア状態確認
        bool highScoreUpdate = false;
        // Strictly greater: equalling the high score is not an update.
        if (SavableSingleton<PlayerData>.Instance.highScore < score)
        {
            SavableSingleton<PlayerData>.Instance.highScore = score;
            highScoreUpdate = true;
        }

        // The in-game pause button and score text are removed before the result prefab is added
        // under the Canvas.
        GameObject obj = GameObject.Find("ButtonPause");
        Destroy(obj);

        obj = GameObject.Find("scoreText");
        Destroy(obj);


        GameObject result = Resources.Load("Prefabs/Result") as GameObject;
        GameObject resultObj = (GameObject)Instantiate(result, result.transform.position, result.transform.rotation);
        Transform canvas = GameObject.Find("Canvas").transform;
        resultObj.transform.parent = canvas;


        // スコア反映
        GameObject textObj = GameObject.Find("nowScoreTextNum");
        // These Find calls depend on the Result prefab containing objects with these names.
        textObj.GetComponent<Text>().text = score.ToString();

        textObj = GameObject.Find("highScoreTextNum");
        textObj.GetComponent<Text>().text = SavableSingleton<PlayerData>.Instance.highScore.ToString();

        textObj = GameObject.Find("pointText");
        textObj.GetComponent<Text>().text = SavableSingleton<PlayerData>.Instance.point.ToString();


        // ハイスコア更新した場合
        if (highScoreUpdate)
        {
            // This is the same update badge drawController may already have shown during play;
            // this one is parented to the Canvas.
            GameObject upd = Resources.Load("Prefabs/update") as GameObject;
            GameObject updObj = (GameObject)Instantiate(upd, upd.transform.position, upd.transform.rotation);
            updObj.transform.parent = canvas;
        }


        // ボタンの表示_______________________________________________________
        GameObject retry = Resources.Load("Prefabs/ButtonResultRetry") as GameObject;
        GameObject retryObj = (GameObject)Instantiate(retry, retry.transform.position, retry.transform.rotation);
        retryObj.transform.parent = canvas;

        GameObject ranking = Resources.Load("Prefabs/ButtonRanking") as GameObject;
        GameObject rankingObj = (GameObject)Instantiate(ranking, ranking.transform.position, ranking.transform.rotation);
        rankingObj.transform.parent = canvas;
        GameObject achieve = Resources.Load("Prefabs/ButtonAchievement") as GameObject;
        GameObject achieveObj = (GameObject)Instantiate(achieve, achieve.transform.position, achieve.transform.rotation);
        achieveObj.transform.parent = canvas;
        GameObject share = Resources.Load("Prefabs/ButtonShare") as GameObject;
        GameObject shareObj = (GameObject)Instantiate(share, share.transform.position, share.transform.rotation);
        shareObj.transform.parent = canvas;
        GameObject review = Resources.Load("Prefabs/ButtonReview") as GameObject;
        GameObject reviewObj = (GameObject)Instantiate(review, review.transform.position, review.transform.rotation);
        reviewObj.transform.parent = canvas;

        // デイリーミッション__________________

        if (!SavableSingleton<PlayerData>.Instance.dmClear)
        {
            GameObject view = Resources.Load("Prefabs/ButtonDailyMission") as GameObject;
            GameObject viewObj = (GameObject)Instantiate(view, view.transform.position, view.transform.rotation);
            viewObj.transform.parent = canvas;
            // Named so that dailyMission can find and replace it when the mission turns out
            // cleared on this result.
            viewObj.name = "ButtonDailyMission";
        }
        else
        {
            GameObject view = Resources.Load("Prefabs/ButtonDailyMissionClear") as GameObject;
            GameObject viewObj = (GameObject)Instantiate(view, view.transform.position, view.transform.rotation);
            viewObj.transform.parent = canvas;
        }
        

        // キャラの選択肢
        // 現在解放されている数
        int unlockCount = 0;
        // Builds one sprite per selectable character under the selector area, 1.5 units apart:
        // character i sits at x = (i − 1) × 1.5, so character 1 is at 0 and character 2 at 1.5.
        // The loop's upper bound follows the current unlock tier, so characters beyond it are not
        // shown at all.
        GameObject charaSelArea = GameObject.FindGameObjectWithTag("charaSelectArea");
        charaSelectArea _charaSelArea = charaSelArea.GetComponent<charaSelectArea>();
        Transform _canvas = charaSelArea.transform;
        bool unlockFlag = false;
        for (int i = 1; i <= getCharaSelectMax(); i++)
        {
            GameObject charaSel = Resources.Load("Prefabs/Tama/Tama" + i) as GameObject;
            float cpx = (i-1) * 1.5f;
            GameObject charaSelObj = (GameObject)Instantiate(charaSel, new Vector3(cpx, 0.5f, 0), charaSel.transform.rotation);
            charaSelObj.transform.parent = _canvas;
            // The Select{i} name is how unlock() later finds a character's sprite to restore its
            // colour.
            charaSelObj.name = "Select" + i;

            Animator _anim = charaSelObj.GetComponent<Animator>();
            // Animator speed 0 freezes the character's animation in the selector.
            _anim.speed = 0;

            SpriteRenderer _sprite = charaSelObj.GetComponent<SpriteRenderer>();

            _sprite.sortingLayerName = "UI";
            _sprite.sortingOrder = 1;

            // キャラの右上部分に反映させる為
            _charaSelArea.setLimitX(0, cpx);

            // 解放されていないキャラは黒にしておく
            if (!SavableSingleton<PlayerData>.Instance.charaUnlock.ContainsKey(i.ToString()))
            {
                // Locked characters are drawn as black silhouettes, with RGB set to 0 and alpha
                // unchanged. unlockFlag records that at least one character in the range is still
                // locked.
                Color _color = _sprite.color;
                _color.r = 0;
                _color.g = 0;
                _color.b = 0;
                _sprite.color = _color;

                unlockFlag = true;
            }
            else
            {
                unlockCount++;
            }
        }
        // フリックした位置まで移動させておく
        Vector3 animeObjPos = charaSelArea.transform.position;
        // Shifting the area left by (charaNo − 1) × 1.5 brings the selected character to x = 0.
        // setCharaName reverses this mapping from the area's x.
        animeObjPos.x = (SavableSingleton<PlayerData>.Instance.charaNo - 1) * -1.5f;
        charaSelArea.transform.position = animeObjPos;

        setCharaName();

        // The unlock button, price text and coin icon appear only while something in the range is
        // locked and the tier is below 3. The button is the enabled or the disabled variant
        // depending on whether points cover the current price. Their names are fixed because
        // unlock(), dailyMissionClear and setAdsReward look them up.
        if (unlockFlag && SavableSingleton<PlayerData>.Instance.unlockType <= 2)
        {
            if (SavableSingleton<PlayerData>.Instance.point >= getUnlockPrice())
            {
                GameObject unlock = Resources.Load("Prefabs/ButtonUnlock") as GameObject;
                GameObject unlockObj = (GameObject)Instantiate(unlock, unlock.transform.position, unlock.transform.rotation);
                unlockObj.transform.parent = GameObject.Find("Canvas").transform;
                unlockObj.name = "ButtonUnlock";

                GameObject unlockText = Resources.Load("Prefabs/unlockText") as GameObject;
                GameObject unlockTextObj = (GameObject)Instantiate(unlockText, unlockText.transform.position, unlockText.transform.rotation);
                unlockTextObj.transform.parent = GameObject.Find("Canvas").transform;
                unlockTextObj.name = "unlockText";
                unlockTextObj.GetComponent<Text>().text = getUnlockPrice().ToString();

                GameObject coin = Resources.Load("Prefabs/resultCoin") as GameObject;
                // The coin icon is placed at a fixed position next to the price, not at the
                // prefab's own position.
                GameObject coinObj = (GameObject)Instantiate(coin, new Vector3(3.51f, -3.67f, 0), coin.transform.rotation);
                coinObj.transform.parent = GameObject.Find("Canvas").transform;
                coinObj.name = "unlockCoin";
            }
            else
            {
                GameObject unlock = Resources.Load("Prefabs/ButtonNoUnlock") as GameObject;
                GameObject unlockObj = (GameObject)Instantiate(unlock, unlock.transform.position, unlock.transform.rotation);
                unlockObj.transform.parent = GameObject.Find("Canvas").transform;
                unlockObj.name = "ButtonNoUnlock";

                GameObject unlockText = Resources.Load("Prefabs/unlockText") as GameObject;
                GameObject unlockTextObj = (GameObject)Instantiate(unlockText, unlockText.transform.position, unlockText.transform.rotation);
                unlockTextObj.transform.parent = GameObject.Find("Canvas").transform;
                unlockTextObj.name = "unlockText";
                unlockTextObj.GetComponent<Text>().text = getUnlockPrice().ToString();

                GameObject coin = Resources.Load("Prefabs/resultCoin") as GameObject;
                GameObject coinObj = (GameObject)Instantiate(coin, new Vector3(3.51f, -3.67f, 0), coin.transform.rotation);
                coinObj.transform.parent = GameObject.Find("Canvas").transform;
                coinObj.name = "unlockCoin";
            }
        }

        // 何回か見た場合に広告が見られる
        SavableSingleton<PlayerData>.Instance.adsCount--;
        // adsCount has just dropped by one for this result; it is only tested and refilled in the
        // video-gift branch below.
        DateTime nowTime = DateTime.Today;
        // adsDate holds a short-date string in the same format written by setAdsReward. The first
        // result of a day without a stored match offers the daily bonus, whatever adsCount is.
        if (SavableSingleton<PlayerData>.Instance.adsDate != nowTime.ToString("d"))
        {
            GameObject gift = Resources.Load("Prefabs/ButtonLoginBonus") as GameObject;
            GameObject giftObj = (GameObject)Instantiate(gift, gift.transform.position, gift.transform.rotation);
            giftObj.transform.parent = GameObject.Find("Canvas").transform;
            // Both gift variants are named ButtonGift, and their texts rewardText and rewardCoin,
            // so setAdsReward removes whichever one was shown.
            giftObj.name = "ButtonGift";


            // Pulses the button between its own scale and 0.525 every quarter second, back and
            // forth.
            iTween.ScaleTo(giftObj, iTween.Hash(
                            "time", 0.25f,
                            "x", 0.525f,
                            "y", 0.525f,
                            "looptype", "pingPong",
                            "easeType", "linear"));

            GameObject give = Resources.Load("Prefabs/rewardText") as GameObject;
            GameObject giveObj = (GameObject)Instantiate(give, give.transform.position, give.transform.rotation);
            giveObj.transform.parent = GameObject.Find("Canvas").transform;
            giveObj.name = "rewardText";

            GameObject coin = Resources.Load("Prefabs/resultCoin") as GameObject;
            GameObject coinObj = (GameObject)Instantiate(coin, coin.transform.position, coin.transform.rotation);
            coinObj.transform.parent = GameObject.Find("Canvas").transform;
            coinObj.name = "rewardCoin";
        }
        else if (adfurikunIMovieOK && SavableSingleton<PlayerData>.Instance.adsCount <= 0)
        {
            Debug.Log("Gift show");
            // Reached only when an ad has been flagged ready and the countdown has run out. The
            // countdown is refilled here, so the next video gift comes 4 to 6 results later.
            SavableSingleton<PlayerData>.Instance.adsCount = UnityEngine.Random.Range(adsCountMaxMin, adsCountMaxMax + 1);

            GameObject gift = Resources.Load("Prefabs/ButtonGift") as GameObject;
            GameObject giftObj = (GameObject)Instantiate(gift, gift.transform.position, gift.transform.rotation);
            giftObj.transform.parent = GameObject.Find("Canvas").transform;
            giftObj.name = "ButtonGift";


            iTween.ScaleTo(giftObj, iTween.Hash(
                       "time", 0.25f,
                       "x", 0.525f,
                       "y", 0.525f,
                       "looptype", "pingPong",
                       "easeType", "linear"));

            GameObject give = Resources.Load("Prefabs/rewardText") as GameObject;
            GameObject giveObj = (GameObject)Instantiate(give, give.transform.position, give.transform.rotation);
            giveObj.transform.parent = GameObject.Find("Canvas").transform;
            giveObj.name = "rewardText";

            GameObject coin = Resources.Load("Prefabs/resultCoin") as GameObject;
            GameObject coinObj = (GameObject)Instantiate(coin, coin.transform.position, coin.transform.rotation);
            coinObj.transform.parent = GameObject.Find("Canvas").transform;
            coinObj.name = "rewardCoin";
        }

        // Banner and interstitial ads come next, then achievements, then a single Save covering
        // the points, high score and adsCount changes made above.
        showBanner(0);
        showInterBanner(1);

        // Achievements are checked with the unlock count over the current range and the raw score.
        achievement(unlockCount, score);

        // 2つの更新
        SavableSingleton<PlayerData>.Instance.Save();
    }


    /// <summary>
    /// Size of the selectable range by unlock tier: 0 → 10, 1 → 30, 2 or more → 113. Any other
    /// value, such as a negative one, keeps 10.
    /// </summary>
    public int getCharaSelectMax()
    {
        int charaSelectMax = charaUnlock1;

        if (SavableSingleton<PlayerData>.Instance.unlockType == 1)
        {
            charaSelectMax = charaUnlock2;
        }
        else if (SavableSingleton<PlayerData>.Instance.unlockType >= 2)
        {
            charaSelectMax = charaUnlock3;
        }

        return charaSelectMax;
    }


    // 解放数を取得
    public int getUnlockCount()
    {
        // 解放数
        int unlockCount = 0;
        // Counts unlocked characters among 1..getCharaSelectMax(). Unlocked numbers outside that
        // range are not counted.
        for (int i = 1; i <= getCharaSelectMax(); i++)
        {
            if (!SavableSingleton<PlayerData>.Instance.charaUnlock.ContainsKey(i.ToString()))
            {
                continue;
            }
            unlockCount++;
        }

        return unlockCount;
    }


    // コストを取得
    public int getUnlockPrice()
    {
        int price = unlockPrice1;
        // Example: with characters 1 and 2 unlocked, the count is 2 and the price is 100. From
        // five unlocked onward, every unlock costs 3000.
        int unlockCount = getUnlockCount();

        if (unlockCount <= 1)
        {
            price = unlockPrice1;
        }

        else if (unlockCount == 2)
        {
            price = unlockPrice2;
        }

        else if (unlockCount == 3)
        {
            price = unlockPrice3;
        }
        else if (unlockCount == 4)
        {
            price = unlockPrice4;
        }
        else
        {
            price = unlockPrice5;
        }

        return price;
    }


    // ロック解除
    public void unlock()
    {
        // Does nothing if the points do not cover the price or nothing in the current range is
        // locked.
        if (SavableSingleton<PlayerData>.Instance.point >= getUnlockPrice())
        {
            // 解放対象
            int unlockMax = 0;
            // Two passes over the range. The first counts locked characters to size the array; the
            // second fills it with their numbers in ascending order.
            for (int i = 1; i <= getCharaSelectMax(); i++)
            {
                if (!SavableSingleton<PlayerData>.Instance.charaUnlock.ContainsKey(i.ToString()))
                {
                    unlockMax++;
                }
            }

            if (unlockMax > 0)
            {
                // リストを作成
                int unlockListCount = 0;
                int[] unlockList = new int[unlockMax];
                for (int i = 1; i <= getCharaSelectMax(); i++)
                {
                    if (!SavableSingleton<PlayerData>.Instance.charaUnlock.ContainsKey(i.ToString()))
                    {
                        unlockList[unlockListCount] = i;
                        unlockListCount++;
                    }
                }

                // A random locked character is chosen. The integer Random.Range excludes its upper
                // bound, so each index from 0 to count − 1 can come up.
                int r = UnityEngine.Random.Range(0, unlockListCount);
                int no = unlockList[r];
                Debug.Log("Unlock " + no);

                // セレクトを移動させる
                GameObject charaSelArea = GameObject.FindGameObjectWithTag("charaSelectArea");
                charaSelectArea _charaSelArea = charaSelArea.GetComponent<charaSelectArea>();
                _charaSelArea.setAutoNo(no);
                _charaSelArea.setFit(true);
                setCharaName();

                // 解放したキャラの色を戻す
                GameObject animeObj = GameObject.Find("Select" + no);
                SpriteRenderer _sprite = animeObj.GetComponent<SpriteRenderer>();
                Color _color = _sprite.color;
                _color.r = 1;
                _color.g = 1;
                _color.b = 1;
                _sprite.color = _color;

                // The newly unlocked sprite, restored to full colour, keeps pulsing to 1.2× scale.
                iTween.ScaleTo(animeObj, iTween.Hash(
                        "time", 0.25f,
                        "x", 1.2f,
                        "y", 1.2f,
                        "looptype", "pingPong",
                        "easeType", "linear"));

                // The price is subtracted before the new key is added, so the charge uses the
                // pre-unlock count. Unlocking the second character with one unlocked costs 50, not
                // 100.
                SavableSingleton<PlayerData>.Instance.point -= getUnlockPrice();
                SavableSingleton<PlayerData>.Instance.charaUnlock[no.ToString()] = 1;
                // unlockListCount of 1 means this was the last locked character in the range. The
                // tier then rises and widens the range (10 → 30 → 113); at tier 3 no further
                // unlock is offered.
                if (unlockListCount <= 1)
                {
                    SavableSingleton<PlayerData>.Instance.unlockType++;
                }
                SavableSingleton<PlayerData>.Instance.Save();

                // lockをカウントしてアチーブメントを送る
                // 最大までアンロックしたらボタンをもういらない様にする
                achievement(getUnlockCount(), score);

                // ポイント反映
                GameObject point = GameObject.Find("pointText");
                point.GetComponent<Text>().text = SavableSingleton<PlayerData>.Instance.point.ToString();

                // The unlock controls are removed when the next price is not affordable or the
                // range was just exhausted. For tiers below 3 they are replaced by the disabled
                // button with the new price; otherwise only the price text is updated.
                if (SavableSingleton<PlayerData>.Instance.point < getUnlockPrice() || unlockListCount <= 1)
                {
                    GameObject unlockObj = GameObject.Find("ButtonUnlock");
                    Destroy(unlockObj);

                    unlockObj = GameObject.Find("unlockText");
                    Destroy(unlockObj);

                    unlockObj = GameObject.Find("unlockCoin");
                    Destroy(unlockObj);

                    unlockObj = GameObject.Find("ButtonNoUnlock");
                    if (unlockObj != null)
                    {
                        Destroy(unlockObj);
                    }

                    // unlockTypeの確認
                    if (SavableSingleton<PlayerData>.Instance.unlockType >= 3)
                    {
                        // これ以上出す必要がないので出さない
                    }
                    else
                    {
                        GameObject unlock = Resources.Load("Prefabs/ButtonNoUnlock") as GameObject;
                        GameObject unlockObj2 = (GameObject)Instantiate(unlock, unlock.transform.position, unlock.transform.rotation);
                        unlockObj2.transform.parent = GameObject.Find("Canvas").transform;
                        unlockObj2.name = "ButtonNoUnlock";

                        GameObject unlockText = Resources.Load("Prefabs/unlockText") as GameObject;
                        GameObject unlockTextObj = (GameObject)Instantiate(unlockText, unlockText.transform.position, unlockText.transform.rotation);
                        unlockTextObj.transform.parent = GameObject.Find("Canvas").transform;
                        unlockTextObj.name = "unlockText";
                        unlockTextObj.GetComponent<Text>().text = getUnlockPrice().ToString();

                        GameObject coin = Resources.Load("Prefabs/resultCoin") as GameObject;
                        GameObject coinObj = (GameObject)Instantiate(coin, new Vector3(3.51f, -3.67f, 0), coin.transform.rotation);
                        coinObj.transform.parent = GameObject.Find("Canvas").transform;
                        coinObj.name = "unlockCoin";
                    }
                }
                else {
                    GameObject unlockTextObj = GameObject.Find("unlockText");
                    unlockTextObj.GetComponent<Text>().text = getUnlockPrice().ToString();
                }
            }
        }
    }



    // デイリーミッション処理
    private void dailyMission() {

        // Setup runs once per result because of dmSet; the code after this block runs on every
        // call.
        if (!dmSet)
        {
            dmSet = true;

            // 日付が変わった場合はミッションを作り直す
            if (SavableSingleton<PlayerData>.Instance.dmDate != DateTime.Today.ToString("d"))
            {
                SavableSingleton<PlayerData>.Instance.dmDate = DateTime.Today.ToString("d");
                SavableSingleton<PlayerData>.Instance.dmClear = false;
                SavableSingleton<PlayerData>.Instance.dmTmpNow = 0;

                // 最初表示するように
                dmViewFlag = true;
                // A new mission is always shown. Because auto-close is turned off, it gets a close
                // button instead of disappearing on its own.
                dmAutoCloseFlag = false;

                // ミッションをランダムに作成
                SavableSingleton<PlayerData>.Instance.dmCase = UnityEngine.Random.Range(0, 5);
                // dmCase (0–4) picks the mission kind, and dmMax is its target.
                switch (SavableSingleton<PlayerData>.Instance.dmCase)
                {
                    case 0:
                        // The case 0 target is a random value between 75% and 125% of the high
                        // score, rounded up, with a floor of 100. A high score of 400 gives
                        // 300–500; a high score of 0 gives 100.
                        int minAdd = Mathf.CeilToInt(SavableSingleton<PlayerData>.Instance.highScore * 0.75f);
                        int maxAdd = Mathf.CeilToInt(SavableSingleton<PlayerData>.Instance.highScore * 1.25f);
                        SavableSingleton<PlayerData>.Instance.dmMax = UnityEngine.Random.Range(minAdd, maxAdd + 1);

                        if (SavableSingleton<PlayerData>.Instance.dmMax <= 100)
                        {
                            SavableSingleton<PlayerData>.Instance.dmMax = 100;
                        }

                        break;
                    case 1:
                        // Case 1 gives 1 or 2 (the upper bound is exclusive). Case 2 gives 10–20
                        // and case 3 gives 50–100.
                        SavableSingleton<PlayerData>.Instance.dmMax = UnityEngine.Random.Range(1, 3);
                        break;
                    case 2:
                        SavableSingleton<PlayerData>.Instance.dmMax = UnityEngine.Random.Range(10, 21);
                        break;
                    case 3:
                        SavableSingleton<PlayerData>.Instance.dmMax = UnityEngine.Random.Range(50, 101);
                        break;
                    case 4:
                        // 解放済み数を取得
                        int dmCharaMax = 0;
                        // Case 4 asks for 3 to 5 runs played with one randomly chosen unlocked
                        // character from the current range, collected with the same two-pass
                        // counting as unlock().
                        for (int i = 1; i <= getCharaSelectMax(); i++)
                        {
                            if (SavableSingleton<PlayerData>.Instance.charaUnlock.ContainsKey(i.ToString()))
                            {
                                dmCharaMax++;
                            }
                        }

                        // 解放済みリストを作成
                        int dmCharaCount = 0;
                        int[] dmCharaNo = new int[dmCharaMax];
                        for (int i = 1; i <= getCharaSelectMax(); i++)
                        {
                            if (SavableSingleton<PlayerData>.Instance.charaUnlock.ContainsKey(i.ToString()))
                            {
                                dmCharaNo[dmCharaCount] = i;
                                dmCharaCount++;
                            }
                        }

                        int dmR = UnityEngine.Random.Range(0, dmCharaCount);
                        int dmNumber = dmCharaNo[dmR];

                        SavableSingleton<PlayerData>.Instance.dmMax = UnityEngine.Random.Range(3, 6);
                        SavableSingleton<PlayerData>.Instance.dmCharaNo = dmNumber;

                        break;
                }
            }


            if (!SavableSingleton<PlayerData>.Instance.dmClear)
            {
                // Progress is added to the saved value: this run's counter for the case, or one
                // run for case 4 when the character played matches dmCharaNo.
                int dmTmpNow = SavableSingleton<PlayerData>.Instance.dmTmpNow;

                switch (SavableSingleton<PlayerData>.Instance.dmCase)
                {
                    case 0:
                        dmTmpNow += dmCaseCount0;
                        break;
                    case 1:
                        dmTmpNow += dmCaseCount1;
                        break;
                    case 2:
                        dmTmpNow += dmCaseCount2;
                        break;
                    case 3:
                        dmTmpNow += dmCaseCount3;
                        break;
                    case 4:
                        Debug.Log("dmchara " + SavableSingleton<PlayerData>.Instance.charaNo + " " + SavableSingleton<PlayerData>.Instance.dmCharaNo);
                        if (SavableSingleton<PlayerData>.Instance.charaNo == SavableSingleton<PlayerData>.Instance.dmCharaNo)
                        {
                            dmTmpNow++;
                        }
                        break;
                }

                // 各ケースに合わせたメッセージを出す
                GameObject dailyMission = Resources.Load("Prefabs/dailyMission") as GameObject;
                // The panel goes under the Screen object. All five case icons come with the
                // prefab, and the four that do not match dmCase are destroyed.
                GameObject dailyMissionObj = (GameObject)Instantiate(dailyMission, dailyMission.transform.position, dailyMission.transform.rotation);
                Transform canvas = GameObject.Find("Screen").transform;
                dailyMissionObj.transform.parent = canvas;
                dailyMissionObj.name = "dailyMission";

                for (int i = 0; i <= 4; i++)
                {
                    if (i != SavableSingleton<PlayerData>.Instance.dmCase)
                    {
                        GameObject dmCaseObj = GameObject.Find("dmCase" + i);
                        Destroy(dmCaseObj);
                    }
                }

                // キャラ画像を作る場合
                if (SavableSingleton<PlayerData>.Instance.dmCase == 4)
                {
                    // For case 4 the placeholder icon is replaced by the target character's
                    // prefab, copying its position, rotation and scale and putting it on the
                    // dailyMission sorting layer. The new icon is then given the dmCase4 name.
                    GameObject dmCaseObj = GameObject.Find("dmCase4");

                    GameObject response = Resources.Load("Prefabs/Tama/Tama" + SavableSingleton<PlayerData>.Instance.dmCharaNo) as GameObject;
                    GameObject responseObj = (GameObject)Instantiate(response, dmCaseObj.transform.position, dmCaseObj.transform.rotation);
                    responseObj.transform.localScale = dmCaseObj.transform.localScale;
                    responseObj.transform.parent = GameObject.Find("dailyMission").transform;

                    SpriteRenderer cg = responseObj.GetComponent<SpriteRenderer>();
                    cg.sortingLayerName = "dailyMission";

                    Destroy(dmCaseObj);
                    responseObj.name = "dmCase4";
                }


                // 最大値セット
                GameObject dmMaxText = GameObject.Find("dmMaxText");
                // The max text shows "/target". The progress text starts at the saved value from
                // before this run's gain, and the count-up below raises it.
                dmMaxText.GetComponent<Text>().text = "/" + SavableSingleton<PlayerData>.Instance.dmMax.ToString();

                // 進歩状態セット
                GameObject dmNowText = GameObject.Find("dmNowText");
                dmNowText.GetComponent<Text>().text = SavableSingleton<PlayerData>.Instance.dmTmpNow.ToString();

                // The order matters: the old progress is captured before the new total is written
                // and saved, so the count-up runs from old to new.
                dmTmpCountOld = SavableSingleton<PlayerData>.Instance.dmTmpNow;
                dmTmpCount = SavableSingleton<PlayerData>.Instance.dmTmpNow;

                SavableSingleton<PlayerData>.Instance.dmTmpNow = dmTmpNow;
                SavableSingleton<PlayerData>.Instance.Save();

                // 数字を上げる必要がない場合
                if (dmTmpCountOld >= SavableSingleton<PlayerData>.Instance.dmMax)
                {
                    // If the target was already reached before this run, there is nothing to
                    // count, and the panel is shown and goes straight to the cleared handling.
                    dmCountFlag = false;
                    dmViewFlag = true;
                }

                if (!dmAutoCloseFlag)
                {
                    // A newly created mission gets a close button.
                    GameObject dmCloseButton = Resources.Load("Prefabs/ButtonBatsu") as GameObject;
                    GameObject dmCloseButtonObj = (GameObject)Instantiate(dmCloseButton, dmCloseButton.transform.position, dmCloseButton.transform.rotation);
                    dmCloseButtonObj.transform.parent = GameObject.Find("dailyMission").transform;
                }

                // The panel also stays up when this run changed the progress. An existing mission
                // with no gain is closed at once, with dmCloseFlag set first so the close takes
                // effect.
                if (dmTmpCountOld != dmTmpNow)
                {
                    dmViewFlag = true;
                }

                // ディスプレイは落ちないor黒くしていてもメモリ消費の可能性があるのでクローズ
                if (!dmViewFlag)
                {
                    dmCloseFlag = true;
                    dailyMissionClose();
                }

            }
        }

        // Runs on every step after setup while the mission is not cleared and the panel was kept.
        if (!SavableSingleton<PlayerData>.Instance.dmClear && dmViewFlag)
        {
            // 増えているカウント
            if (dmCountFlag)
            {
                // タイミングをずらしてカウントさせる
                dmStay--;

                // Example: old 120, new 200 and dmCountSpeed 40 give 2 per step, so the number
                // climbs for 40 steps after the 10-step wait.
                if (dmStay <= 0)
                {
                    // 進歩状態セット
                    GameObject dmNowText = GameObject.Find("dmNowText");
                    Text tmpText = dmNowText.GetComponent<Text>();

                    // 現在値から元の値を引いて、テンポを調整
                    float cal = (float)(SavableSingleton<PlayerData>.Instance.dmTmpNow - dmTmpCountOld) / dmCountSpeed;
                    dmTmpCount += cal;

                    // Clamped to the saved value so the float steps cannot overshoot; reaching it
                    // ends the count-up.
                    if (dmTmpCount >= SavableSingleton<PlayerData>.Instance.dmTmpNow)
                    {
                        dmTmpCount = SavableSingleton<PlayerData>.Instance.dmTmpNow;
                        dmCountFlag = false;
                    }

                    tmpText.text = Mathf.FloorToInt(dmTmpCount).ToString();
                }
            }
            else
            {
                // Once counting is done, the panel may be closed.
                dmCloseFlag = true;

                // クリアできてるのでバツに変える
                if (SavableSingleton<PlayerData>.Instance.dmTmpNow >= SavableSingleton<PlayerData>.Instance.dmMax)
                {
                    // Target reached. The first time through, the progress texts, close button,
                    // not-clear button and the result's mission button are removed, and the clear
                    // button and text are added inside the panel along with the cleared mission
                    // button on the Canvas. dmClear itself is only set by dailyMissionClear.
                    if (!dmClearSet)
                    {
                        dmClearSet = true;

                        GameObject dmCloseButtonObj = GameObject.Find("ButtonBatsu");
                        Destroy(dmCloseButtonObj);

                        GameObject dmMaxTextObj = GameObject.Find("dmMaxText");
                        Destroy(dmMaxTextObj);

                        GameObject dmNowTextObj = GameObject.Find("dmNowText");
                        Destroy(dmNowTextObj);

                        GameObject dmNoClearObj = GameObject.Find("ButtonDmNoClear");
                        Destroy(dmNoClearObj);

                        GameObject dmCloseButton2Obj = GameObject.Find("ButtonDailyMission");
                        Destroy(dmCloseButton2Obj);


                        GameObject dmCloseButton3 = Resources.Load("Prefabs/ButtonDmClear") as GameObject;
                        GameObject dmCloseButton3Obj = (GameObject)Instantiate(dmCloseButton3, dmCloseButton3.transform.position, dmCloseButton3.transform.rotation);
                        Transform canvas2 = GameObject.Find("dailyMission").transform;
                        dmCloseButton3Obj.transform.parent = canvas2;

                        GameObject dm = Resources.Load("Prefabs/dmClearText") as GameObject;
                        GameObject dmObj = (GameObject)Instantiate(dm, dm.transform.position, dm.transform.rotation);
                        dmObj.transform.parent = canvas2;


                        GameObject dmCloseButton2 = Resources.Load("Prefabs/ButtonDailyMissionClear") as GameObject;
                        dmCloseButton2Obj = (GameObject)Instantiate(dmCloseButton2, dmCloseButton2.transform.position, dmCloseButton2.transform.rotation);
                        dmCloseButton2Obj.transform.parent = GameObject.Find("Canvas").transform;
                    }
                }
                else
                {
                    // クリアしていないときはセットだけ
                    if (!dmClearSet)
                    {
                        dmClearSet = true;
                    }

                    // 自動的に消える際の処理
                    Debug.Log(dmAutoClose + " " + dmAutoCloseFlag);
                    // Not reached: when auto-close is allowed, the panel closes itself once after
                    // dmCloseCount (40) more steps.
                    if (dmAutoClose && dmAutoCloseFlag)
                    {
                        dmCloseCount--;

                        if (dmCloseCount <= 0)
                        {
                            dailyMissionClose();
                            dmAutoClose = false;
                        }
                    }
                }
            }
        }
    }


    // デイリーミッションの部分が表示されているかの判定
    public bool getDailyViewFlag()
    {
        // True while an object named dailyMission exists. crickControllerFix uses this to block
        // selector dragging while the panel is up.
        bool flag = false;
        GameObject obj = GameObject.Find("dailyMission");
        if (obj != null)
        {
            flag = true;
        }
        return flag;
    }


    // デイリーミッションクローズ
    public void dailyMissionClose()
    {
        // Ignored until dmCloseFlag is set, so a close request during the count-up has no effect.
        if (dmCloseFlag)
        {
            GameObject dailyMission = GameObject.Find("dailyMission");
            Destroy(dailyMission);
        }
    }

    // ミッションクリアした際の報酬
    public void dailyMissionClear()
    {
        // Same guard as closing. It adds 900 points, marks the mission cleared and saves; dmClear
        // being true stops later results from adding progress until a new day replaces the
        // mission.
        if (dmCloseFlag)
        {
            dailyMissionClose();

            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("plvup");

            // ミッションクリア_______________


            SavableSingleton<PlayerData>.Instance.point += 900;
            SavableSingleton<PlayerData>.Instance.dmClear = true;
            SavableSingleton<PlayerData>.Instance.Save();

            GameObject point = GameObject.Find("pointText");
            point.GetComponent<Text>().text = SavableSingleton<PlayerData>.Instance.point.ToString();

            // 900ポイントと表示
            GameObject give = Resources.Load("Prefabs/rewardText") as GameObject;
            // The floating +900 text starts at x 3.24 on the points row and springs 0.5 upward.
            // The tween calls oncompleteDeleteDm by name on this object, so that method name must
            // match the string.
            GameObject giveObj = (GameObject)Instantiate(give, new Vector3(3.24f, point.transform.position.y, point.transform.position.z), give.transform.rotation);
            giveObj.transform.parent = GameObject.Find("Canvas").transform;
            giveObj.name = "rewardTextDm";

            iTween.MoveTo(giveObj, iTween.Hash(
            "time", 1.5f,
            "y", point.transform.position.y + 0.5f,
            "easeType", "spring",
            "oncomplete", "oncompleteDeleteDm",
            "oncompletetarget", this.gameObject
        ));

            // ポイントの反映が出来たのでロック解除できる
            if (SavableSingleton<PlayerData>.Instance.point >= getUnlockPrice())
            {
                // With the new points, a disabled unlock button is swapped for the enabled one;
                // the price text already present is left as it is.
                GameObject unlockButton = GameObject.Find("ButtonNoUnlock");
                if (unlockButton != null)
                {
                    Destroy(unlockButton);
                    GameObject unlock = Resources.Load("Prefabs/ButtonUnlock") as GameObject;
                    GameObject unlockObj = (GameObject)Instantiate(unlock, unlock.transform.position, unlock.transform.rotation);
                    unlockObj.transform.parent = GameObject.Find("Canvas").transform;
                    unlockObj.name = "ButtonUnlock";
                }
            }
        }
    }


    /// <summary>
    /// Removes the floating reward text by name when its tween ends; it does nothing if the text is
    /// already gone.
    /// </summary>
    public void oncompleteDeleteDm()
    {
        GameObject g = GameObject.Find("rewardTextDm");
        if (g != null)
        {
            Destroy(g);
        }
    }


    // デイリーミッションを見る際の処理
    public void dailyMissionView()
    {
        // Opened on demand, so it can be closed right away. It rebuilds the same panel as
        // dailyMission without adding any progress.
        dmCloseFlag = true;

        // 各ケースに合わせたメッセージを出す
        GameObject dailyMission = Resources.Load("Prefabs/dailyMission") as GameObject;
        GameObject dailyMissionObj = (GameObject)Instantiate(dailyMission, dailyMission.transform.position, dailyMission.transform.rotation);
        Transform canvas = GameObject.Find("Screen").transform;
        dailyMissionObj.transform.parent = canvas;
        dailyMissionObj.name = "dailyMission";

        for (int i = 0; i <= 4; i++)
        {
            if (i != SavableSingleton<PlayerData>.Instance.dmCase)
            {
                GameObject dmCaseObj = GameObject.Find("dmCase" + i);
                Destroy(dmCaseObj);
            }
        }

        // キャラ画像を作る場合
        if (SavableSingleton<PlayerData>.Instance.dmCase == 4)
        {
            GameObject dmCaseObj = GameObject.Find("dmCase4");

            GameObject response = Resources.Load("Prefabs/Tama/Tama" + SavableSingleton<PlayerData>.Instance.dmCharaNo) as GameObject;
            GameObject responseObj = (GameObject)Instantiate(response, dmCaseObj.transform.position, dmCaseObj.transform.rotation);
            responseObj.transform.localScale = dmCaseObj.transform.localScale;
            responseObj.transform.parent = GameObject.Find("dailyMission").transform;

            SpriteRenderer cg = responseObj.GetComponent<SpriteRenderer>();
            cg.sortingLayerName = "dailyMission";

            Destroy(dmCaseObj);
            responseObj.name = "dmCase4";
        }


        // 最大値セット
        GameObject dmMaxText = GameObject.Find("dmMaxText");
        dmMaxText.GetComponent<Text>().text = "/" + SavableSingleton<PlayerData>.Instance.dmMax.ToString();

        // 進歩状態セット
        GameObject dmNowText = GameObject.Find("dmNowText");
        dmNowText.GetComponent<Text>().text = SavableSingleton<PlayerData>.Instance.dmTmpNow.ToString();


        //クリアの場合
        if (SavableSingleton<PlayerData>.Instance.dmClear)
        {
            // For a cleared mission, the progress, reward text and coin, and not-clear button are
            // removed and the clear text is added. The close button below is added in both cases.
            GameObject obj = GameObject.Find("dmMaxText");
            Destroy(obj);

            obj = GameObject.Find("dmNowText");
            Destroy(obj);

            obj = GameObject.Find("dmRewardText");
            Destroy(obj);

            obj = GameObject.Find("dmRewardCoin");
            Destroy(obj);

            obj = GameObject.Find("ButtonDmNoClear");
            Destroy(obj);


            GameObject response5 = Resources.Load("Prefabs/dmClearText") as GameObject;
            GameObject responseObj5 = (GameObject)Instantiate(response5, response5.transform.position, response5.transform.rotation);
            responseObj5.transform.parent = GameObject.Find("dailyMission").transform;
        }

        GameObject dmCloseButton = Resources.Load("Prefabs/ButtonBatsu") as GameObject;
        GameObject dmCloseButtonObj = (GameObject)Instantiate(dmCloseButton, dmCloseButton.transform.position, dmCloseButton.transform.rotation);
        dmCloseButtonObj.transform.parent = GameObject.Find("dailyMission").transform;
    }


    void crickController()
    {
        // Input is only latched here; crickControllerFix consumes it in FixedUpdate, so a press
        // that starts and ends between two fixed steps is still seen.
        if (Input.GetMouseButtonDown(0))
        {
            buttonDownTiming = true;

            // 広告表示時も中で処理する為処理避けに次の行を追加しています
            touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }

        // ボタン押し続け状態_______________________________
        if (Input.GetMouseButton(0))
        {
            // buttonDown is cleared only when the release is consumed, not as soon as the button
            // goes up.
            buttonDown = true;
        }

        if (Input.GetMouseButtonUp(0))
        {
            // ボタンを離したタイミング
            buttonUpTiming = true;
        }
    }


    // クリックがされたか
    void crickControllerFix()
    {
        // クリックが押されたタイミング
        if (buttonDownTiming)
        {
            // A latched press is handled once.
            buttonDownTiming = false;

            // During play, taps in the top-right corner (x ≥ 3.2, y ≥ 5.8) do nothing here. Any
            // other tap while not paused makes every chara jump at once.
            if (gameStart)
            {
                // ポーズボタンと広告表示ボタンが押されたか
                if (touchPos.x >= 3.2f && touchPos.y >= 5.8f)
                {
                }
                else if (!pause)
                {
                    GameObject[] o = GameObject.FindGameObjectsWithTag("Chara");
                    foreach (GameObject targetObject in o)
                    {
                        chara _chara = targetObject.GetComponent<chara>();
                        if (_chara != null)
                        {
                            _chara.jump();
                        }
                    }
                }
            }
            else
            {
                // セレクト画面でのキャラクター選択
                if (touchPos.y >= -0.8f && touchPos.y <= 2.1f)
                {
                    // After the game, a press in the band y −0.8 to 2.1 starts dragging the
                    // character selector. Its position at the press is kept as the drag origin,
                    // and its snapping is turned off.
                    GameObject characterSelector = GameObject.FindGameObjectWithTag("charaSelectArea");
                    scrollStart = characterSelector.transform.position;

                    charaSelectArea _charaSelectArea = characterSelector.GetComponent<charaSelectArea>();
                    _charaSelectArea.setFit(false);

                    selectScrollFlag = true;
                }
            }
        }

        // マウスやタッチが押されている場合
        if (buttonDown && selectScrollFlag && !getDailyViewFlag())
        {
            // The pointer is converted to world space at this object's screen depth. The selector
            // x is the drag origin plus how far the pointer has moved since the press: origin 0,
            // press at 1.0 and pointer at 0.4 give x −0.6.
            Vector3 objpos = Camera.main.WorldToScreenPoint(gameObject.transform.position);

            Vector3 v = Camera.main.ScreenToWorldPoint
            (
                new Vector3(Input.mousePosition.x, Input.mousePosition.y, objpos.z)
            );


            // オブジェクトの座標を変更してスクロール
            GameObject characterSelector = GameObject.FindGameObjectWithTag("charaSelectArea");
            charaSelectArea _charaSelectArea = characterSelector.GetComponent<charaSelectArea>();

            Vector3 charaObjPos = characterSelector.transform.position;
            charaObjPos.x = scrollStart.x + (v.x - touchPos.x);

            // On release, the last per-step movement is passed on as a fling speed and snapping is
            // turned back on, before the final position is written.
            if (buttonUpTiming)
            {
                _charaSelectArea.setSpeedX(charaObjPos.x - characterSelector.transform.position.x);
                _charaSelectArea.setFit(true);
            }

            characterSelector.transform.position = charaObjPos;

            setCharaName();
        }

        // クリックが離された時
        if (buttonUpTiming)
        {
            // Clearing these three flags ends the drag.
            buttonUpTiming = false;
            buttonDown = false;
            selectScrollFlag = false;
        }
    }


    /// <summary>
    /// Stores the candidate character without checking its lock; setCharaNoSave commits it only if
    /// it is unlocked.
    /// </summary>
    public void setCharaNo(int no)
    {
        SavableSingleton<PlayerData>.Instance.tmpCharaNo = no;
    }


    public void setCharaNoSave()
    {
        // A locked candidate leaves the selected character and the save unchanged.
        if (SavableSingleton<PlayerData>.Instance.charaUnlock.ContainsKey(SavableSingleton<PlayerData>.Instance.tmpCharaNo.ToString()))
        {
            SavableSingleton<PlayerData>.Instance.charaNo = SavableSingleton<PlayerData>.Instance.tmpCharaNo;
            SavableSingleton<PlayerData>.Instance.Save();
        }
    }


    // キャラの名前をセットする
    public void setCharaName()
    {
        GameObject objChara = GameObject.FindGameObjectWithTag("charaSelectArea");

        Vector3 pos = objChara.transform.position;

        // Inverts the layout x = −(n − 1) × 1.5, with each character owning a band 1.5 wide
        // centred on its slot. x 0 gives floor(−0.5) = −1 → 1; x −1.5 gives floor(−1.5) = −2 → 2;
        // x 0.8 gives 0, which leaves the label blank.
        int charaNo = Mathf.FloorToInt((pos.x - 0.75f) / 1.5f) * -1;
        // The name table comes from a charaParams component on this same object.
        charaParams _charaParams = GetComponent<charaParams>();
        GameObject text = GameObject.Find("nameText");

        // Outside 1..range the label is empty, and locked characters show question marks instead
        // of a name.
        if (charaNo > getCharaSelectMax() || charaNo <= 0)
        {
            text.GetComponent<Text>().text = string.Empty;
        }
        else if (!SavableSingleton<PlayerData>.Instance.charaUnlock.ContainsKey(charaNo.ToString()))
        {
            text.GetComponent<Text>().text = "？？？";
        }
        else
        {
            text.GetComponent<Text>().text = _charaParams.getName(charaNo);
        }
    }


    // ステージを作成
    private void setStage()
    {
        // マックス値を代入してスタートさせる
        if (stage == 0)
        {
            // stage is how many waves should be loaded and stageLoad how many are. Starting stage
            // at 3 fills all three slots, one wave per fixed step, and each recycled line parent
            // then raises stage by one.
            stage = lineParentMax;
        }

        if (stage - stageLoad > 0)
        {
            Waves _waves = GetComponent<Waves>();

            int n = 1;

            // The first wave is always wave 1. Later waves are random from 2 to waveMax, or
            // testWave when it is positive.
            if (stageLoad > 0)
            {
                n = UnityEngine.Random.Range(2, waveMax + 1);

                if (testWave > 0)
                {
                    n = testWave;
                }
            }

            // The wave's rows and columns must fit within 40 × 13, or the copy below indexes past
            // the grid. Cells the wave does not cover keep whatever the slot held before.
            int[,] wave = _waves.waveList(n);

            if (nowParent < lineParentMin)
            {
                nowParent = lineParentMin;
            }

            if (lineParentDataList.GetLength(0) == 0)
            {
                lineParentDataList = new int[lineParentMax + 1, maxIndexY + 1, maxIndexX + 1];
            }

            for (int i = 0; i < wave.GetLength(0); i++)
            {
                for (int m = 0; m < wave.GetLength(1); m++)
                {
                    lineParentDataList[nowParent, i, m] = wave[i, m];
                }
            }


            // 初回生成
            if (lineParentList.GetLength(0) == 0)
            {
                // The three line parents are created once and after that only moved and emptied.
                // Their names "1" to "3" are parsed as slot numbers by charaController and
                // division.
                lineParentList = new GameObject[lineParentMax + 1];

                for (int i = lineParentMin; i <= lineParentMax; i++)
                {
                    GameObject lp = Resources.Load("Prefabs/lineParent") as GameObject;
                    lineParentList[i] = (GameObject)Instantiate(lp, new Vector3(0, 0, 0), lp.transform.rotation);
                    lineParentList[i].name = i.ToString();

                    // 配列の均等配置
                    Vector3 lpPos = lineParentList[i].transform.position;
                    // Stacked 12.8 apart: slot 1's top is at 7.413, slot 2's at −5.387 and slot
                    // 3's at −18.187.
                    lpPos.y = displayYLimit - (lpHeight * (i - 1) * bend) + 0.5f;
                    lineParentList[i].transform.position = lpPos;
                }
            }

            Transform lpNow = lineParentList[nowParent].transform;
            Vector3 lpNowPos = lineParentList[nowParent].transform.position;

            // 背景_________________________________________________________________________
            GameObject lpc = Resources.Load("Prefabs/lineParentImg") as GameObject;
            Vector3 lineParentImgPos = lpc.transform.position;
            // The background is centred half a parent below the top (top − 6.4), and its scale
            // works out to about 1.001.
            lineParentImgPos.y = lpNowPos.y + (lpHeight * bend * -0.5f);
            GameObject lpcObj = (GameObject)Instantiate(lpc, lineParentImgPos, lpc.transform.rotation);
            float lpScale = (lpHeight / 12.799999f) * 0.5f * 1.001f;
            lpcObj.transform.localScale = new Vector2(lpScale, lpScale);
            lpcObj.name = "lineParentImg";
            lpcObj.transform.parent = lpNow;


            // パネルの描写________________________________________________________________
            int renderOrder = 1;
            // renderOrder gives each block, bomb and coin in this wave a rising sorting order. It
            // stays 1 until the first of them is made, and the bomb check relies on that.
            for (int i = 0; i < wave.GetLength(0); i++)
            {
                for (int m = 0; m < wave.GetLength(1); m++)
                {
                    // 絶対値の取得
                    int panelCase = System.Math.Abs(wave[i, m]);

                    // The absolute value is the panel type: 0 is empty, 90 and above are plain
                    // objects with sprites from Sprites/Object, and all others are line panels.
                    if (panelCase != 0)
                    {
                        // Because size × 0.5 and size × bend are both 0.32, row i is centred at
                        // top − 0.32 × (i + 1), and column m at −3.84 + 0.64 × m.
                        float panelPosX = -xLimit + (size * m);
                        float panelPosY = lpNowPos.y + (size * -0.5f) + (-size * i * bend);

                        if (panelCase >= 90)
                        {
                            GameObject panel = Resources.Load("Prefabs/panel") as GameObject;
                            GameObject panelObj = (GameObject)Instantiate(panel, new Vector3(panelPosX, panelPosY, 0), panel.transform.rotation);
                            panelObj.transform.parent = lpNow;
                            SpriteRenderer _sprite = panelObj.GetComponent<SpriteRenderer>();
                            _sprite.sprite = Resources.Load<Sprite>("Sprites/Object/" + panelCase);
                        }
                        else
                        {
                            // パネル作成
                            GameObject panel = Resources.Load("Prefabs/panel") as GameObject;
                            GameObject panelObj = (GameObject)Instantiate(panel, new Vector3(panelPosX, panelPosY, 0), panel.transform.rotation);
                            // Types 20–49 and 70–89 are squashed like line panels but share the
                            // warp sprite; type 61 is drawn at double size.
                            if (20 <= panelCase && panelCase < 50 || 70 <= panelCase && panelCase < 90)
                            {
                                panelObj.transform.localScale = new Vector2(panelObj.transform.localScale.x, panelObj.transform.localScale.x * bend);
                            }
                            else if (panelCase == 61)
                            {
                                panelObj.transform.localScale = new Vector2(panelObj.transform.localScale.x * 2, panelObj.transform.localScale.x * bend * 2);
                            }
                            else
                            {
                                panelObj.transform.localScale = new Vector2(panelObj.transform.localScale.x, panelObj.transform.localScale.x * bend);
                            }

                            panelObj.transform.parent = lpNow;
                            SpriteRenderer _sprite = panelObj.GetComponent<SpriteRenderer>();

                            // ワープパネルの場合はスプライトは統一
                            if (20 <= panelCase && panelCase < 50 || 70 <= panelCase && panelCase < 90)
                            {
                                _sprite.sprite = Resources.Load<Sprite>("Sprites/Line/warp");
                            }
                            else
                            {
                                _sprite.sprite = Resources.Load<Sprite>("Sprites/Line/" + panelCase);
                            }


                            // A negative cell gets a block 0.1 above the panel with a random
                            // sprite from 1 to 4. Its name, block{slot}_{row}_{col}, is how
                            // charaController and the bomb find and remove it.
                            if (wave[i, m] < 0)
                            {
                                GameObject block = Resources.Load("Prefabs/block") as GameObject;
                                Vector3 blockPos = panelObj.transform.position;
                                blockPos.y = blockPos.y + 0.1f;
                                GameObject boxObj = (GameObject)Instantiate(block, blockPos, panelObj.transform.rotation);
                                boxObj.transform.parent = lpNow;
                                boxObj.name = "block" + nowParent + "_" + i + "_" + m;

                                string kind = "1";
                                if (panelCase != 1)
                                {
                                    kind = "2";
                                }
                                int r = UnityEngine.Random.Range(1, 5);

                                SpriteRenderer _blockSprite = boxObj.GetComponent<SpriteRenderer>();
                                _blockSprite.sprite = Resources.Load<Sprite>("Sprites/Block/block" + r);
                                _blockSprite.sortingOrder = renderOrder;
                                renderOrder++;
                            }
                            else if (panelCase < 20)
                            {
                                // Plain line panels (below 20) may get a bomb: 1 chance in 50, or
                                // 1 in 25 for character 96. This starts from the third wave, and
                                // only while renderOrder is still 1, so there is at most one bomb
                                // per wave and it comes before any block or coin in scan order.
                                int bomInt = UnityEngine.Random.Range(0, 50);

                                if (SavableSingleton<PlayerData>.Instance.charaNo == 96)
                                {
                                    bomInt = UnityEngine.Random.Range(0, 25);
                                }

                                // 邪魔アイテムの作成
                                if (renderOrder == 1 && stageLoad > 1 && bomInt == 0)
                                {
                                    GameObject bom = Resources.Load("Prefabs/bom") as GameObject;
                                    GameObject bomObj = (GameObject)Instantiate(bom, panelObj.transform.position, panelObj.transform.rotation);
                                    bomObj.transform.localScale = new Vector2(panelObj.transform.localScale.x * 1, panelObj.transform.localScale.x * 1);
                                    bomObj.transform.parent = lpNow;
                                    bomObj.name = "bom" + nowParent + "_" + i + "_" + m;

                                    iTween.ScaleTo(bomObj, iTween.Hash(
                                            "time", 0.25f,
                                            "x", 1.15f,
                                            "y", 1.15f,
                                            "looptype", "pingPong",
                                            "easeType", "linear"));

                                    SpriteRenderer _bomSprite = bomObj.GetComponent<SpriteRenderer>();
                                    _bomSprite.sortingOrder = renderOrder;
                                    renderOrder++;
                                }


                                // Coins go on every plain panel except type 1 panels in odd rows.
                                // Their names, c{slot}_{row}_{col}, are used to find them on
                                // pickup.
                                if (panelCase == 1 && i % 2 == 0 || panelCase != 1)
                                {
                                    GameObject coinPrefab = Resources.Load("Prefabs/coin") as GameObject;
                                    GameObject coinObj = (GameObject)Instantiate(coinPrefab, panelObj.transform.position, panelObj.transform.rotation);
                                    coinObj.transform.localScale = new Vector2(panelObj.transform.localScale.x * 0.5f, panelObj.transform.localScale.x * 0.5f);
                                    coinObj.transform.parent = lpNow;
                                    coinObj.name = "c" + nowParent + "_" + i + "_" + m;
                                    SpriteRenderer _coinSprite = coinObj.GetComponent<SpriteRenderer>();
                                    _coinSprite.sortingOrder = renderOrder;
                                    renderOrder++;

                                    coin _coin = coinObj.GetComponent<coin>();

                                    // One coin in 200 is worth 10 and uses the Coin10 sprite.
                                    if (UnityEngine.Random.Range(0, 200) == 0)
                                    {
                                        _coin.setQty(10);
                                        _coinSprite.sprite = Resources.Load<Sprite>("Sprites/Coin/Coin10");
                                    }
                                    else
                                    {
                                        _coin.setQty(1);
                                    }
                                }

                            }
                        }

                    }
                }
            }

            // After loading, nowParent advances 1 → 2 → 3 → 1, the same order in which line
            // parents scroll off the top and are recycled.
            stageLoad++;
            nowParent++;
            if (nowParent > lineParentMax)
            {
                nowParent = lineParentMin;
            }
        }
    }



    // キャラの動き
    private void charaController()
    {
        // nowSpeed 0 is taken as "not started" and set to the base speed. Speeds are subtracted
        // from the line parents' y, so the negative base moves them up 0.07 per step.
        if (nowSpeed == 0)
        {
            nowSpeed = speed;
        }

        // 一定間隔で背景色を変える
        bgColorCount++;

        // 背景色調整_______________
        float beforeRed = 1;
        float beforeGreen = 1;
        float beforeBlue = 1;

        float afterRed = 1;
        float afterGreen = 1;
        float afterBlue = 1;

        // Each case gives the colour held and the colour blended towards: (1, 1, 1) → (1, 0.78,
        // 0.78) → (0.41, 0.49, 0.78) → (0.9, 1, 1) → (1, 1, 1), after which the cycle repeats.
        switch (bgColorIndex)
        {
            case 0:
                beforeRed = 1;
                beforeGreen = 1;
                beforeBlue = 1;

                afterRed = 1;
                afterGreen = 0.78f;
                afterBlue = 0.78f;

                break;
            case 1:
                beforeRed = 1;
                beforeGreen = 0.78f;
                beforeBlue = 0.78f;

                afterRed = 0.41f;
                afterGreen = 0.49f;
                afterBlue = 0.78f;

                break;
            case 2:
                beforeRed = 0.41f;
                beforeGreen = 0.49f;
                beforeBlue = 0.78f;

                afterRed = 0.9f;
                afterGreen = 1;
                afterBlue = 1;

                break;
            case 3:
                beforeRed = 0.9f;
                beforeGreen = 1;
                beforeBlue = 1;

                afterRed = 1;
                afterGreen = 1;
                afterBlue = 1;

                break;
        }

        if (bgColorCount >= bgColorOnce)
        {
            // Example: a count of 1050 in case 0 gives rate 0.5 and green 1 + (0.78 − 1) × 0.5 =
            // 0.89. At 1100 the count resets, and the next case holds the colour just reached.
            float rate = (float)(bgColorCount - bgColorOnce) / bgColorSpeed;

            float setRed = beforeRed + ((afterRed - beforeRed) * rate);
            float setGreen = beforeGreen + ((afterGreen - beforeGreen) * rate);
            float setBlue = beforeBlue + ((afterBlue - beforeBlue) * rate);

            GameObject[] lpImage = GameObject.FindGameObjectsWithTag("lpImg");
            foreach (GameObject lpimg in lpImage)
            {
                SpriteRenderer lpNowColor = lpimg.GetComponent<SpriteRenderer>();

                Color _color = lpNowColor.color;
                _color.r = setRed;
                _color.g = setGreen;
                _color.b = setBlue;
                lpNowColor.color = _color;
            }


            if (bgColorCount >= bgColorOnce + bgColorSpeed)
            {
                bgColorCount = 0;
                bgColorIndex++;
                if (bgColorIndex > 3)
                {
                    bgColorIndex = 0;
                }
            }
        }
        else
        {
            // Before the blend starts, every lpImg object is set to the held colour on each step,
            // which also colours newly created backgrounds.
            GameObject[] lpImage = GameObject.FindGameObjectsWithTag("lpImg");
            foreach (GameObject lpimg in lpImage)
            {
                SpriteRenderer lpNowColor = lpimg.GetComponent<SpriteRenderer>();
                Color _color = lpNowColor.color;
                _color.r = beforeRed;
                _color.g = beforeGreen;
                _color.b = beforeBlue;
                lpNowColor.color = _color;
            }
        }

        float scrollSpeed = nowSpeed;

        // ぶつかってる場合はスクロールを停止する
        if (scrollStop)
        {
            scrollSpeed = 0;
        }

        GameObject[] lp = GameObject.FindGameObjectsWithTag("LineParent");
        // Line parents only scroll once the first chara has dropped to masterCharaY.
        if (scrollFlag)
        {
            foreach (GameObject lpObj in lp)
            {
                Vector3 pos = lpObj.transform.position;
                pos.y -= scrollSpeed;


                // カメラ外のラインは削除
                if (pos.y >= yLimit * 3.5f * bend)
                {
                    // Once a parent's top passes 22.4, it moves down by 3 × 12.8 = 38.4 to sit
                    // below the others (22.42 → −15.98). Its panels, coins and blocks are
                    // destroyed, and stage++ makes setStage refill its slot on the next step.
                    pos.y -= lpHeight * lineParentMax * bend;

                    foreach (Transform child in lpObj.transform)
                    {
                        Destroy(child.gameObject);
                    }

                    stage++;
                }

                lpObj.transform.position = pos;
            }
        }


        // Reset on each pass; any chara that needs the scroll halted sets it again, and it becomes
        // scrollStop at the end.
        scrollStopTmp = false;
        // Highest chara y seen in this pass, starting from 0.
        float topChara = 0;
        GameObject[] o = GameObject.FindGameObjectsWithTag("Chara");


        // キャラの数を判定
        int charaCount = 0;
        // scrollChange is overwritten for each chara, so after the loop it reflects the last chara
        // processed.
        bool scrollChange = true;
        foreach (GameObject targetObject in o)
        {
            chara _obj = targetObject.GetComponent<chara>();
            if (_obj != null)
            {
                charaCount++;
            }
        }


        foreach (GameObject targetObject in o)
        {
            chara _obj = targetObject.GetComponent<chara>();

            if (targetObject != null)
            {
                // キャラのポジション
                Vector3 charapos = targetObject.transform.position;

                if (_obj != null)
                {
                    foreach (GameObject lpObj in lp)
                    {
                        // LPのポジション
                        Vector3 lpPos = lpObj.transform.position;

                        // A chara belongs to the parent whose span [top − 12.8, top] contains it;
                        // the break at the end stops the search after the first match.
                        if (lpPos.y >= charapos.y && charapos.y >= (lpPos.y - (lpHeight * bend)))
                        {
                            if (!_obj.getDelFlag())
                            {

                                // The parent's name is its slot number.
                                int setLineCount = int.Parse(lpObj.name);
                                int cIndexY = 0;
                                int cIndexX = 0;


                                if (_obj.getWarpFlag())
                                {
                                    // ワープ中はスクロールを止める
                                    scrollStopTmp = true;
                                }
                                else if (!scrollFlag)
                                {
                                    // スクロールが終わるまでは、スクロールスピードになる。スクロールストップトゥルーの状態でも発動する
                                    charapos.y += speed;

                                    // マスターキャラが〇で止まるように
                                    if (charapos.y <= masterCharaY)
                                    {
                                        // An entering chara drops 0.07 per step until it reaches y
                                        // 3, where it is clamped and scrolling starts.
                                        charapos.y = masterCharaY;
                                        scrollFlag = true;
                                    }
                                }
                                else
                                {
                                    // スクロールストップトゥルーの状態だと通過しない
                                    if (!scrollStop)
                                    {
                                        // After that, a chara moves by charaSpeed, the
                                        // single-chara correction computed at the end of the
                                        // previous step; a scroll stop freezes it.
                                        charapos.y += charaSpeed;
                                    }
                                }

                                // minusIndex is the row now under the chara: its distance below
                                // the parent's top divided by the row height of 0.32.
                                int minusIndex = Mathf.FloorToInt((lpPos.y - charapos.y) / (size * bend));

                                // The first time, row and column come from the position. After
                                // that the chara's stored indices are used, and only setNextIndex
                                // advances them.
                                if (!_obj.getIndexSetFlag())
                                {
                                    cIndexY = Mathf.FloorToInt((lpPos.y - charapos.y) / (size * bend));
                                    cIndexX = Mathf.FloorToInt((charapos.x - -xLimit) / size);
                                    _obj.setIndex(setLineCount, cIndexX, cIndexY);
                                }
                                else {
                                    cIndexY = _obj.getIndexY();
                                    cIndexX = _obj.getIndexX();
                                }

                                // y軸の移動距離
                                if (cIndexY < minusIndex || (cIndexY == maxIndexY && minusIndex == minIndexY))
                                {
                                    // Reached when the position has moved into a later row, or has
                                    // wrapped from row 39 of one parent to row 0 of the next.
                                    // setNextIndex reads the panel at the old cell to pick the
                                    // next column, and stores the slot of the parent now
                                    // containing the chara.
                                    int panelNo = _obj.getPanelIndex();
                                    int indexY = _obj.getIndexY();
                                    int indexX = _obj.getIndexX();

                                    // LPの切り替わりと上部まで来た時下限までのインデックスに
                                    setNextIndex(targetObject, System.Math.Abs(lineParentDataList[panelNo, indexY, indexX]), setLineCount);
                                }

                                // par is the fraction of the current row already passed, from 0 to
                                // just under 1. A chara 1.0 below the top gives 1.0 % 0.32 = 0.04,
                                // so par is 0.125.
                                float par = (lpPos.y - charapos.y) % (size * bend) / (size * bend);

                                // X軸の調整
                                float nowX = charapos.x;
                                // The panel type at the stored cell drives the horizontal path
                                // through getPositionX.
                                int panel = System.Math.Abs(lineParentDataList[_obj.getPanelIndex(), _obj.getIndexY(), _obj.getIndexX()]);
                                charapos.x = getPositionX(targetObject, panel, par);

                                scrollChange = true;
                                if (nowX == charapos.x)
                                {

                                }
                                else if (nowX < charapos.x)
                                {
                                    _obj.setMoveX(1);
                                    scrollChange = false;
                                }
                                else if (nowX > charapos.x)
                                {
                                    _obj.setMoveX(-1);
                                    scrollChange = false;
                                }

                                // Sideways movement cuts the scroll to half the base speed
                                // (−0.035). Without it, the speed closes 10% of the gap to −0.07
                                // on each step: −0.035 → −0.0385.
                                if (!scrollChange)
                                {
                                    nowSpeed = nowSpeed - 0.01f;
                                    if (nowSpeed <= speed * bend)
                                    {
                                        nowSpeed = speed * bend;
                                    }

                                }
                                else
                                {
                                    nowSpeed = nowSpeed + ((speed - nowSpeed)) * cameraFitSpeed;
                                }




                                // While warping, the chara's position is not overwritten here.
                                if (!_obj.getWarpFlag())
                                {
                                    targetObject.transform.position = charapos;
                                }


                                if (charapos.y >= topChara)
                                {
                                    topChara = charapos.y;
                                }

                                // ブロックの検証_________________________________________________
                                if (lineParentDataList[_obj.getPanelIndex(), _obj.getIndexY(), _obj.getIndexX()] < 0 && !_obj.getJumpFlag())
                                {
                                    // キャラ破壊
                                    Debug.Log("Miss");
                                    // A negative cell is a block. A chara not jumping is removed,
                                    // the block is broken, and its cell is made positive so it no
                                    // longer blocks.
                                    SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("stone");
                                    _obj.del();


                                    // ブロック破壊
                                    GameObject block = GameObject.Find("block" + _obj.getPanelIndex() + "_" + _obj.getIndexY() + "_" + _obj.getIndexX());
                                    if (block != null)
                                    {
                                        GameObject bom = Resources.Load("Prefabs/breakEffect") as GameObject;
                                        GameObject bomObj = (GameObject)Instantiate(bom, block.transform.position, block.transform.rotation);
                                        bomObj.transform.parent = block.transform.parent;

                                        lineParentDataList[_obj.getPanelIndex(), _obj.getIndexY(), _obj.getIndexX()] *= -1;
                                        Destroy(block);
                                    }
                                }
                                else
                                {
                                    // Cell effects fire once par has reached the middle of the row
                                    // while the stored value is still below 0.5; the stored value
                                    // is only updated in the else branch.
                                    float tmpPar = _obj.getTmpPar();

                                    if (tmpPar < 0.5f && par >= 0.5f)
                                    {
                                        // データがマイナスとジャンプアウトの場合はデータをカウント_____________________
                                        if (lineParentDataList[_obj.getPanelIndex(), cIndexY, cIndexX] < 0 && !dmTmpFlag)
                                        {
                                            // Still being alive on a block cell here means the
                                            // chara was jumping over it; this counts for mission
                                            // case 3.
                                            dmTmpFlag = true;
                                            dmCaseCount3++;
                                        }

                                        // BOOMの取得_____________________
                                        if (!_obj.getJumpFlag())
                                        {
                                            // A bomb on this cell, hit while not jumping, breaks
                                            // every block in this parent's grid. It adds 1 to the
                                            // score for each block and makes those cells positive.
                                            GameObject bom = GameObject.Find("bom" + _obj.getPanelIndex() + "_" + cIndexY + "_" + cIndexX);
                                            if (bom != null)
                                            {
                                                SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("plvup");

                                                for (int i = minIndexY; i <= maxIndexY; i++)
                                                {
                                                    for (int m = minIndexX; m <= maxIndexX; m++)
                                                    {
                                                        GameObject block = GameObject.Find("block" + _obj.getPanelIndex() + "_" + i + "_" + m);
                                                        if (block != null)
                                                        {
                                                            GameObject bomE = Resources.Load("Prefabs/breakEffect") as GameObject;
                                                            GameObject bomEObj = (GameObject)Instantiate(bomE, block.transform.position, bomE.transform.rotation);
                                                            bomEObj.transform.parent = block.transform.parent;

                                                            lineParentDataList[_obj.getPanelIndex(), i, m] *= -1;

                                                            bomE = Resources.Load("Prefabs/coin_anim1") as GameObject;
                                                            bomEObj = (GameObject)Instantiate(bomE, bomEObj.transform.position, bomE.transform.rotation);

                                                            score += 1;

                                                            Destroy(block);
                                                        }
                                                    }
                                                }

                                                Destroy(bom);


                                                // デイリーミッション用
                                                dmCaseCount1++;
                                            }
                                        }

                                        // コインの取得_____________________
                                        GameObject panelObj = GameObject.Find("c" + setLineCount + "_" + cIndexY + "_" + cIndexX);
                                        // The coin is looked up with the slot taken from the
                                        // parent's name. The coin's getFlag marks it as already
                                        // taken.
                                        if (panelObj != null)
                                        {
                                            coin _coinObj = panelObj.GetComponent<coin>();
                                            if (_coinObj != null)
                                            {
                                                if (!_coinObj.getFlag())
                                                {
                                                    coin _coin = _coinObj.GetComponent<coin>();
                                                    GameObject coinAnim = Resources.Load("Prefabs/coin_anim" + _coin.getQty()) as GameObject;
                                                    GameObject coinAnimObj = (GameObject)Instantiate(coinAnim, panelObj.transform.position, coinAnim.transform.rotation);

                                                    // コインアニメーション左右___________
                                                    if (UnityEngine.Random.Range(0, 2) == 0)
                                                    {
                                                        Vector3 animeScale = coinAnimObj.transform.localScale;
                                                        animeScale.x = animeScale.x * -1;
                                                        coinAnimObj.transform.localScale = animeScale;
                                                    }


                                                    // スコアを数倍にしていく_________
                                                    int setQty = 1;
                                                    // Only multi-coins are multiplied, by ceil(stageLoad
                                                    // × 0.1) clamped to 1–50. stageLoad 37 gives 4, so a
                                                    // 10-coin adds 40; stageLoad 600 is capped at 50,
                                                    // adding 500.
                                                    if (_coin.getQty() > 1)
                                                    {
                                                        setQty = Mathf.CeilToInt(stageLoad * 0.1f);
                                                        if (setQty <= 1)
                                                        {
                                                            setQty = 1;
                                                        }
                                                        else if (setQty >= 50)
                                                        {   
                                                            // 最大数
                                                            setQty = 50;
                                                        }
                                                    }

                                                    score += _coin.getQty() * setQty;

                                                    _coinObj.del(lpPos.y);
                                                }
                                            }
                                        }

                                        // ワープ判定
                                        if (20 < panel && panel < 30)
                                        {
                                            // Types 21–29 call setDivision on the chara, but a
                                            // chara that is warping or jumping halts the scroll
                                            // instead.
                                            if (_obj.getWarpFlag())
                                            {
                                                scrollStopTmp = true;
                                            }
                                            else if (!_obj.getJumpFlag())
                                            {
                                                // データを調査していく
                                                _obj.setDivision();

                                                // デイリーミッション用
                                                dmCaseCount2++;
                                            }
                                            else
                                            {
                                                scrollStopTmp = true;
                                            }
                                        }
                                        else if (70 < panel && panel < 80)
                                        {
                                            if (_obj.getWarpFlag())
                                            {
                                                scrollStopTmp = true;
                                            }
                                            else if (!_obj.getJumpFlag())
                                            {
                                                // データを調査していく
                                                // 検索用
                                                bool findFlag = false;

                                                // Types 71–79 warp the chara to the first cell of
                                                // type 81–89 in this parent, scanning rows 0–38 and
                                                // columns 0–11 in order. It lands at x −3.84 + 0.64
                                                // × m and y top − 0.32 × i.
                                                for (int i = minIndexY; i < maxIndexY; i++)
                                                {
                                                    for (int m = minIndexX; m < maxIndexX; m++)
                                                    {
                                                        int warpCase = System.Math.Abs(lineParentDataList[_obj.getPanelIndex(), i, m]);

                                                        if (80 < warpCase && warpCase < 90)
                                                        {
                                                            float warpPosX = -xLimit + (size * m);
                                                            float warpPosY = lpPos.y + (-size * i * bend);
                                                            _obj.warp(warpPosX, warpPosY, _obj.getPanelIndex(), m, i);

                                                            findFlag = true;
                                                            break;
                                                        }
                                                    }

                                                    if (findFlag)
                                                    {
                                                        break;
                                                    }
                                                }

                                                // デイリーミッション用
                                                dmCaseCount2++;
                                            }
                                            else
                                            {
                                                scrollStopTmp = true;
                                            }
                                        }
                                        else if (panel == 61)
                                        {
                                            // ユニオン
                                            GameObject[] ot = GameObject.FindGameObjectsWithTag("Chara");
                                            // Type 61 merges: if any other living chara is at or
                                            // below this one, this one removes itself. The union
                                            // sound plays for every chara that fails that test,
                                            // this one included.
                                            foreach (GameObject targetObjectT in ot)
                                            {
                                                chara _objT = targetObjectT.GetComponent<chara>();
                                                if (targetObjectT != null)
                                                {
                                                    // キャラのポジション
                                                    Vector3 charaTpos = targetObjectT.transform.position;

                                                    if (_objT != null)
                                                    {
                                                        if (charapos.y >= charaTpos.y && _obj.getCharaIndex() != _objT.getCharaIndex() && !_obj.getDelFlag() && !_objT.getDelFlag())
                                                        {
                                                            _obj.imDel();
                                                        }
                                                        else
                                                        {
                                                            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("union");
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Before the middle of the row, the progress is recorded
                                        // and the block-jump guard is re-armed.
                                        _obj.setTmpPar(par);
                                        dmTmpFlag = false;
                                    }
                                }
                            }
                            else
                            {
                                // 画面外に出たらオブジェクトをディスプレイ外に移動
                                charapos.y -= nowSpeed;
                                // A removed chara keeps moving with the line parents while its
                                // object remains.
                                targetObject.transform.position = charapos;
                            }

                            break;
                        }
                    }
                }
            }
        }




        // Applied now, so warps found in this pass halt scrolling on the next step.
        scrollStop = scrollStopTmp;
        
        
        // キャラの数を判定
        o = GameObject.FindGameObjectsWithTag("Chara");
        charaCount = 0;
        foreach (GameObject targetObject in o)
        {
            chara _obj = targetObject.GetComponent<chara>();
            if (_obj != null && !_obj.getDelFlag())
            {
                charaCount++;
            }
        }

        // With no living chara, the game ends only once no chara object remains at all, so a
        // removed chara that is still present keeps the game running.
        if (charaCount == 0)
        {
            // 生存キャラがいなくても入っているキャラが判定されるので、一匹以下の場合は再度確認
            charaCount = 0;

            foreach (GameObject targetObject in o)
            {
                chara _obj = targetObject.GetComponent<chara>();
                if (_obj != null)
                {
                    charaCount++;
                }
            }

            if (charaCount == 0)
            {
                gameStart = false;
            }
        }
        else if (charaCount == 1)
        {
            // With one living chara and no sideways movement, the chara is pulled toward y 3 by 5%
            // of the gap per step, and the scroll is offset by the same amount. Parents move by
            // 0.07 + charaSpeed and the chara by charaSpeed, so it still advances 0.07 per step
            // through the grid. topChara 5 gives charaSpeed −0.1 and nowSpeed 0.03.
            if (scrollChange)
            {
                charaSpeed = (masterCharaY - topChara) * 0.05f;
                nowSpeed = speed - charaSpeed;
            }
            else
            {
                charaSpeed = 0;
            }
        }
        else
        {
            // With several charas the correction is off, so they keep their screen height.
            charaSpeed = 0;
        }
    }


    // 分裂
    public void division(GameObject obj)
    {
        // Finds the parent containing the chara by its y, the same way charaController does.
        GameObject[] lp = GameObject.FindGameObjectsWithTag("LineParent");

        chara _chara = obj.GetComponent<chara>();

        if (obj != null)
        {
            Vector3 charaObjPos = obj.transform.position;

            if (_chara != null)
            {
                foreach (GameObject lpObj in lp)
                {
                    // LPのポジション
                    Vector3 lpPos = lpObj.transform.position;

                    if (lpPos.y >= charaObjPos.y && charaObjPos.y >= (lpPos.y - (lpHeight * bend)))
                    {
                        int setLineCount = int.Parse(lpObj.name);

                        // Every cell of type 41–49 in the chara's grid (rows 0–38, columns 0–11)
                        // spawns a new chara there, which starts its warp-in; the original then
                        // removes itself. A grid with no such cell only removes the original.
                        for (int i = minIndexY; i < maxIndexY; i++)
                        {
                            for (int m = minIndexX; m < maxIndexX; m++)
                            {
                                int warpCase = System.Math.Abs(lineParentDataList[_chara.getPanelIndex(), i, m]);

                                // 分裂値
                                if (40 < warpCase && warpCase < 50)
                                {
                                    float charaPosX = -xLimit + (size * m);
                                    float charaPosY = lpPos.y + (-size * i * bend);
                                    // setChara gives each new chara the next charaIndex and the
                                    // current character's image.
                                    GameObject setCharaObj = setChara(charaPosX, charaPosY);
                                    chara setCharaNum = setCharaObj.GetComponent<chara>();
                                    setCharaNum.warpIn();
                                }
                            }
                        }

                        _chara.imDel();


                        // SE
                        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("stone");

                        break;
                    }
                }
            }
        }
    }


    /// <summary>
    /// Returns x for a chara at fraction par through its row: the column centre −3.84 + 0.64 ×
    /// column plus an offset set by the panel type. Offsets stay between +0.32 and −0.32 (half a
    /// cell), and the offset at the end of the row matches the column change setNextIndex makes.
    /// </summary>
    private float getPositionX(GameObject obj, int panelCase, float par)
    {
        chara _chara = obj.GetComponent<chara>();
        float nowPosX = obj.transform.position.x;

        int nowIndexX = _chara.getIndexX();
        float posX = -xLimit + (size * nowIndexX);

        float subPar = 0;

        switch (panelCase)
        {
            // ニュートラル
            case 1:
                break;
            // 右に加算し
            case 2:
                // Type 2 goes from +0.32 at par 0 to −0.32 at par 1, crossing the cell leftward,
                // and setNextIndex moves one column left. Type 3 is the mirror image.
                subPar = size * 0.5f - (size * par);
                break;
            // 左に減算
            case 3:
                subPar = (-size * 0.5f) + size * par;
                break;
            // 4から5は右に減算
            case 4:
                // Types 4 and 5 hold the centre for the first half of the row, then slide to the
                // left edge (4) or the right edge (5) in the second half.
                if (par >= 0.5f)
                {
                    subPar = (-size * 0.5f) * ((par - 0.5f) / 0.5f);
                }
                break;
            case 5:
                if (par >= 0.5f)
                {
                    subPar = (size * 0.5f) * ((par - 0.5f) / 0.5f);
                }
                break;
            case 6:
                // Types 6 and 7 come in from the right edge (6) or the left edge (7) to the centre
                // during the first half, then stay there, with no column change.
                if (par < 0.5f)
                {
                    subPar = (size * 0.5f) - (size * par);
                }
                break;
            case 7:
                if (par < 0.5f)
                {
                    subPar = (-size * 0.5f) + size * par;
                }
                break;
            case 8:
                // Types 8 and 9 enter from one edge, touch the centre at the midpoint and leave by
                // the same edge; 8 ends one column to the right and 9 one to the left.
                if (par < 0.5f)
                {
                    subPar = (size * 0.5f) - (size * par);
                }
                else
                {
                    subPar = (size * 0.5f) * ((par - 0.5f) / 0.5f);
                }
                break;
            case 9:
                if (par < 0.5f)
                {
                    subPar = (-size * 0.5f) + size * par;
                }
                else
                {
                    subPar = (-size * 0.5f) * ((par - 0.5f) / 0.5f);
                }
                break;
            case 10:
                // Type 10 keeps the chara's current sideways direction: when moving left it
                // crosses right to left, otherwise left to right.
                if (_chara.getMoveX() == -1)
                {
                    subPar = (size * 0.5f) - (size * par);
                }
                else
                {
                    subPar = (-size * 0.5f) + size * par;
                }
                break;

            // ワープ
            case 21:
                break;
            // Types 22/23 and 72/73 follow the paths of 6/7, and 42/43 and 82/83 follow 2/3.
            case 22:
                if (par < 0.5f)
                {
                    subPar = size * 0.5f - (size * par);
                }
                break;
            case 23:
                if (par < 0.5f)
                {
                    subPar = (-size * 0.5f) + size * par;
                }
                break;



            // 分裂
            case 41:
                break;
            case 42:
                subPar = size * 0.5f - (size * par);
                break;
            case 43:
                subPar = (-size * 0.5f) + size * par;
                break;




            case 61:
                // Type 61 starts from the current x. Each step in the first half moves 2 × par of
                // the remaining gap toward the column centre, so by par 0.5 the chara is on the
                // centre; in the second half x holds.
                posX = nowPosX;
                if (par < 0.5f)
                {
                    subPar = (-xLimit + (size * nowIndexX) - nowPosX) * par * 2;
                }
                break;

            case 71:
                break;
            case 72:
                if (par < 0.5f)
                {
                    subPar = (size * 0.5f) - (size * par);
                }
                break;
            case 73:
                if (par < 0.5f)
                {
                    subPar = (-size * 0.5f) + size * par;
                }
                break;
            case 81:
                break;
            case 82:
                subPar = (size * 0.5f) - (size * par);
                break;
            case 83:
                subPar = (-size * 0.5f) + size * par;
                break;
            default:
                break;
        }

        // Unlisted types, including 1, 21, 41, 71 and 81, keep the chara on the column centre.
        posX += subPar;

        return posX;
    }


    /// <summary>
    /// Advances a chara one row, moving its column in the panel's exit direction.
    /// </summary>
    private void setNextIndex(GameObject obj, int panelCase, int nextlp)
    {
        chara _chara = obj.GetComponent<chara>();

        int nowIndexX = _chara.getIndexX();
        int nowIndexY = _chara.getIndexY();

        switch (panelCase)
        {
            // ニュートラル
            case 1:
                break;
            // 右に加算し
            case 2:
                nowIndexX = nowIndexX - 1;
                break;
            // 左に減算
            case 3:
                nowIndexX = nowIndexX + 1;
                break;
            // 4から5は右に減算
            case 4:
                nowIndexX = nowIndexX - 1;
                break;
            case 5:
                nowIndexX = nowIndexX + 1;
                break;
            case 6:
                break;
            case 7:
                break;
            case 8:
                nowIndexX = nowIndexX + 1;
                break;
            case 9:
                nowIndexX = nowIndexX - 1;
                break;
            case 10:
                if (_chara.getMoveX() == -1)
                {
                    nowIndexX = nowIndexX - 1;
                }
                else
                {
                    nowIndexX = nowIndexX + 1;
                }
                break;

            // 分裂
            case 42:
                nowIndexX = nowIndexX - 1;
                break;
            case 43:
                nowIndexX = nowIndexX + 1;
                break;
            case 82:
                nowIndexX = nowIndexX - 1;
                break;
            case 83:
                nowIndexX = nowIndexX + 1;
                break;
            default:
                break;
        }

        // Row 39 wraps to row 0, and the slot becomes nextlp, the parent the chara is now in.
        // Columns are not clamped here.
        nowIndexY = nowIndexY + 1;

        if (nowIndexY > maxIndexY)
        {
            nowIndexY = 0;
        }

        _chara.setIndex(nextlp, nowIndexX, nowIndexY);
    }


    // スコアの描写
    private void drawController()
    {
        // The score text is found by tag on every step. The update badge is placed once, when the
        // score first passes the saved high score.
        GameObject g = GameObject.FindGameObjectWithTag("scoreText");
        string s = score.ToString();

        g.GetComponent<Text>().text = s;

        // ハイスコアを超えた場合の表示
        if (!scoreUpdateFlag && score > SavableSingleton<PlayerData>.Instance.highScore)
        {
            GameObject update = Resources.Load("Prefabs/update") as GameObject;
            GameObject updateObj = (GameObject)Instantiate(update, new Vector3(-3.70f, 5.9f, 0), update.transform.rotation);
            scoreUpdateFlag = true;
        }
    }

    // ポーズ
    public void setPause()
    {
        // Toggles pause; the overlay, retry button and pause label are created or destroyed using
        // the names they were given.
        pause = !pause;

        if (pause)
        {
            Transform canvas = GameObject.Find("Canvas").transform;

            // The dark overlay stays at the scene root, while the buttons go under the Canvas.
            GameObject next2 = Resources.Load("Prefabs/Black") as GameObject;
            GameObject nextObj2 = (GameObject)Instantiate(next2, next2.transform.position, next2.transform.rotation);
            nextObj2.name = "Black";

            GameObject next = Resources.Load("Prefabs/ButtonRetry") as GameObject;
            GameObject nextObj = (GameObject)Instantiate(next, next.transform.position, next.transform.rotation);
            nextObj.name = "ButtonRetry";
            nextObj.transform.parent = canvas;

            GameObject next3 = Resources.Load("Prefabs/Pause") as GameObject;
            GameObject nextObj3 = (GameObject)Instantiate(next3, next3.transform.position, next3.transform.rotation);
            nextObj3.name = "Pause";
            nextObj3.transform.parent = canvas;


            showBanner(0);
        }
        else
        {
            GameObject c = GameObject.Find("Black");
            Destroy(c);
            c = GameObject.Find("ButtonRetry");
            Destroy(c);
            c = GameObject.Find("Pause");
            Destroy(c);

            hideBanner(0);
        }


        GameObject[] o = GameObject.FindGameObjectsWithTag("Chara");
        foreach (GameObject targetObject in o)
        {
            chara _chara = targetObject.GetComponent<chara>();
            if (_chara != null)
            {
                // Each chara's jump is paused or resumed, and its image child's animator flips
                // between speed 0 and 1.
                _chara.jumpPause(pause);
                GameObject child = _chara.getChild();
                Animator anim = child.GetComponent<Animator>();

                if (anim.speed > 0)
                {
                    anim.speed = 0;
                }
                else
                {
                    anim.speed = 1;
                }

            }
        }
    }


    // スコア送信
    public void sendScore(int score)
    {
        string id = string.Empty;
        // In debug mode nothing is reported; otherwise the score goes to the chosen leaderboard
        // through Social, and the result is ignored.
        if (SavableSingleton<GlobalFlag>.Instance.debugFlag)
        {
            id = "LEADERBOARD_ID_DEBUG";
        }
        else
        {
            id = "LEADERBOARD_ID";
        }

        // ゲームデベロップメント用
        if (SavableSingleton<GlobalFlag>.Instance.debugFlag)
        {
            return;
        }

        Social.ReportScore(score, id, (bool successb) =>
        {
            if (successb)
            {
            }
            else
            {
            }
        });
    }


    /// <summary>
    /// Authenticates the local user first and opens the leaderboard UI only on success; debug mode
    /// skips both.
    /// </summary>
    public void showLeaderBoard()
    {
        if (SavableSingleton<GlobalFlag>.Instance.debugFlag)
        {
            return;
        }
        else
        {
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    Social.ShowLeaderboardUI();
                }
                else
                {
                }
            });
        }
    }


    /// <summary>
    /// Starts the share coroutine, which needs frames to pass while the screenshot is written.
    /// </summary>
    public void OnTweet()
    {
        StartCoroutine(Share());
    }

    /// <summary>
    /// Where the coroutine looks for the captured screenshot; the capture call itself gets only the
    /// bare file name.
    /// </summary>
    string imagePath
    {
        get { return Application.persistentDataPath + "/TamaTamaRun.png"; }
    }

    /// <summary>
    /// Captures the screen, shows a spinner while waiting for the file, then shares a text with the
    /// score, a store link and the image.
    /// </summary>
    IEnumerator Share()
    {
        Application.CaptureScreenshot("TamaTamaRun.png");

        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
        Handheld.StartActivityIndicator();

        long filesize = 0;

        float time = 0f;
        // Waits a frame at a time until the screenshot file has a length, at most 5 s, before sharing.
        while (filesize == 0 && time < 5f)
        {
            yield return null;
            time += Time.deltaTime;

            FileInfo fi = new FileInfo(imagePath);
            if (fi.Exists)
            {
                filesize = fi.Length;
            }
        }

        // The share goes ahead even if the 5 s wait ran out without a file.
        Handheld.StopActivityIndicator();

        string tweet = "タマタマ大冒険 スコア" + score + "を記録！";
        SocialConnector.Share(tweet, "https://play.google.com/store/apps/details?id=nz.co.quanefen.app036", imagePath);
    }


    /// <summary>
    /// Opens the store page for appID through the market URL scheme.
    /// </summary>
    public void review()
    {
        string gameUrl = string.Empty;

        gameUrl = "market://details?id=" + appID;

        Application.OpenURL(gameUrl);
    }


    // アチーブメントを送る
    public void showAchievement()
    {
        // Same pattern as showLeaderBoard, opening the achievements UI after a successful sign-in.
        if (SavableSingleton<GlobalFlag>.Instance.debugFlag)
        {
            return;
        }
        else
        {
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    Social.ShowAchievementsUI();
                }
                else
                {
                }
            });
        }
    }


	// アンロック数とスコア等で送る________________________
	private void achievement(int unlockQty, int nowScore)
	{
        // Every threshold reached is reported on each call, including ones already earned: score
        // 100, 1000 and 10000, and unlocks 10, 30 and 100.
        if (nowScore >= (100))
        {
            sendAchievement(aID1);
        }

        if (nowScore >= (1000))
        {
            sendAchievement(aID2);
        }

        if (nowScore >= (10000))
        {
            sendAchievement(aID3);
        }

        if (unlockQty >= (10))
        {
            sendAchievement(aID4);
        }

        if (unlockQty >= (30))
        {
            sendAchievement(aID5);
        }

        if (unlockQty >= (100))
        {
            sendAchievement(aID6);
        }
	}

	/// <summary>
	/// Reports full (100%) progress for one achievement, skipped in debug mode; the result is
	/// ignored.
	/// </summary>
	private void sendAchievement(string aid)
	{
        // ゲームデベロップメント用_____________________
        if (SavableSingleton<GlobalFlag>.Instance.debugFlag)
        {
            return;
        }

            Social.ReportProgress(aid, 100.0, (bool success) =>
            {
                if (success)
                {
                }
                else
                {
                }
            });
	}


    // 指定したゲームオブジェクトを消す
    public void delObj(GameObject obj)
    {
        // Destroys whatever object is passed in.
        Destroy(obj);
    }


    // バナーを表示させる
    public void showBanner(int index)
    {
        // Each ad helper looks up the utility object by name and does nothing when the object or
        // its component is missing.
        GameObject adfuriObj = GameObject.Find("AdfurikunUtility");
        if (adfuriObj != null)
        {
            AdfurikunUtility adfulikunUtility = adfuriObj.GetComponent<AdfurikunUtility>();
            if (adfulikunUtility != null)
            {
                adfulikunUtility.showBannerAd(0);
            }
        }
    }


    // バナーを非表示にする
    public void hideBanner(int index)
    {
        GameObject adfuriObj = GameObject.Find("AdfurikunUtility");
        if (adfuriObj != null)
        {
            AdfurikunUtility adfulikunUtility = adfuriObj.GetComponent<AdfurikunUtility>();
            if (adfulikunUtility != null)
            {
                adfulikunUtility.hideBannerAd(0);
            }
        }
    }


    // 初回表示時__________________________________
    public void showInterBanner(int index)
    {
        GameObject adfuriObj = GameObject.Find("AdfurikunUtility");
        if (adfuriObj != null)
        {
            AdfurikunUtility adfulikunUtility = adfuriObj.GetComponent<AdfurikunUtility>();
            if (adfulikunUtility != null)
            {
                // Passes this object and the index to the interstitial call.
                adfulikunUtility.showIntersAd(this.gameObject, index);
            }
        }
    }


    /// <summary>
    /// Once this is set, resultDraw may offer the video gift when the ads countdown has run out.
    /// </summary>
    public void setAdfurikunInitFlag()
    {
        adfurikunIMovieOK = true;
        Debug.Log("adfurikunIMovieOK " + adfurikunIMovieOK);
    }


    /// <summary>
    /// Plays the reward video if the utility object exists.
    /// </summary>
    public void adsPlay()
    {
        GameObject adfuriObj = GameObject.Find("AdfurikunMovieRewardUtility");
        if (adfuriObj != null)
        {
            // リワード広告再生準備_______________________
            AdfurikunMovieRewardUtility adfulikunUtility = adfuriObj.GetComponent<AdfurikunMovieRewardUtility>();
            adfulikunUtility.playMovieReward();
        }
    }


    /// <summary>
    /// Grants the gift. It removes the gift button, text and coin, forces portrait orientation,
    /// adds 900 points, records today as adsDate so the daily bonus is not offered again today,
    /// saves, and shows a floating +900.
    /// </summary>
    public void setAdsReward()
    {
        GameObject g = GameObject.Find("ButtonGift");
        if (g != null)
        {
            Destroy(g);
        }

        g = GameObject.Find("rewardText");
        if (g != null)
        {
            Destroy(g);
        }

        g = GameObject.Find("rewardCoin");
        if (g != null)
        {
            Destroy(g);
        }

        // 画面を縦に戻しておく
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("plvup");

        Screen.orientation = ScreenOrientation.Portrait;

        SavableSingleton<PlayerData>.Instance.point += 900;

        DateTime nowTime = DateTime.Today;
        SavableSingleton<PlayerData>.Instance.adsDate = nowTime.ToString("d");

        SavableSingleton<PlayerData>.Instance.Save();

        GameObject point = GameObject.Find("pointText");
        point.GetComponent<Text>().text = SavableSingleton<PlayerData>.Instance.point.ToString();

        // 900ポイントと表示
        GameObject give = Resources.Load("Prefabs/rewardText") as GameObject;
        GameObject giveObj = (GameObject)Instantiate(give, new Vector3(3.24f, point.transform.position.y, point.transform.position.z), give.transform.rotation);
        giveObj.transform.parent = GameObject.Find("Canvas").transform;
        // Reuses the name rewardText so oncompleteDelete can find this text when its tween ends.
        giveObj.name = "rewardText";

        iTween.MoveTo(giveObj, iTween.Hash(
        "time", 1.5f,
        "y", point.transform.position.y + 0.5f,
        "easeType", "spring",
        "oncomplete", "oncompleteDelete",
        "oncompletetarget", this.gameObject
    ));

        // ポイントの反映が出来たのでロック解除できる
        if (SavableSingleton<PlayerData>.Instance.point >= getUnlockPrice())
        {
            GameObject unlockButton = GameObject.Find("ButtonNoUnlock");
            if (unlockButton != null)
            {
                Destroy(unlockButton);
                GameObject unlock = Resources.Load("Prefabs/ButtonUnlock") as GameObject;
                GameObject unlockObj = (GameObject)Instantiate(unlock, unlock.transform.position, unlock.transform.rotation);
                unlockObj.transform.parent = GameObject.Find("Canvas").transform;
                unlockObj.name = "ButtonUnlock";
            }
        }
    }


    /// <summary>
    /// Called by name from the reward-text tween, so renaming it breaks that callback; it does
    /// nothing if the text is already gone.
    /// </summary>
    public void oncompleteDelete()
    {
        GameObject g = GameObject.Find("rewardText");
        if (g != null)
        {
            Destroy(g);
        }
    }
}

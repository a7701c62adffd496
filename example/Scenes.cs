// Plays what Unity's editor data holds: the scenes guide and game, the prefabs under Prefabs/ and
// the buttons' wiring, with only the components, tags and children that the scripts look up.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        Application.RegisterScene("guide", () =>
        {
            Make("Main Camera").AddComponent<Camera>();
            Make("AudioManager").AddComponent<AudioManager>();
            Make("Guide").AddComponent<Guide>();
        });

        Application.RegisterScene("game", () =>
        {
            Make("Main Camera").AddComponent<Camera>();
            GameObject master = Make("Master", "Master");
            master.AddComponent<Master>();
            master.AddComponent<charaParams>();
            master.AddComponent<Waves>();
            GameObject canvas = Make("Canvas");
            MakeButton("ButtonPause", m => m.setPause()).transform.parent = canvas.transform;
            Make("scoreText", "scoreText").AddComponent<Text>().transform.parent = canvas.transform;
            Make("Screen");
            Make("AudioManager").AddComponent<AudioManager>();
            Make("AdfurikunUtility").AddComponent<AdfurikunUtility>();
            Make("AdfurikunMovieRewardUtility").AddComponent<AdfurikunMovieRewardUtility>().callbackTarget = master;
        });

        Prefab("chara", Make("chara", "Chara")).AddComponent<chara>();
        for (int i = 1; i <= 113; i++)
        {
            GameObject tama = Prefab("Tama/Tama" + i, Make("Tama" + i));
            tama.AddComponent<SpriteRenderer>();
            tama.AddComponent<Animator>();
            tama.AddComponent<charaImg>();
        }
        Prefab("lineParent", Make("lineParent", "LineParent"));
        Prefab("lineParentImg", Make("lineParentImg", "lpImg")).AddComponent<SpriteRenderer>();
        foreach (string name in new[] { "panel", "block", "bom", "coin" })
        {
            Prefab(name, Make(name)).AddComponent<SpriteRenderer>();
        }
        ((GameObject)Resources.Load("Prefabs/coin")).AddComponent<coin>();
        Prefab("unlockText", Make("unlockText")).AddComponent<Text>();
        Prefab("rewardText", Make("rewardText")).AddComponent<Text>().text = "900";
        foreach (string name in new[] { "coin_anim1", "coin_anim10", "breakEffect", "update", "Black", "Pause", "resultCoin", "dmClearText" })
        {
            Prefab(name, Make(name));
        }

        GameObject result = Make("Result");
        foreach (string name in new[] { "nowScoreTextNum", "highScoreTextNum", "pointText", "nameText" })
        {
            Make(name).AddComponent<Text>().transform.parent = result.transform;
        }
        Make("charaSelectArea", "charaSelectArea").AddComponent<charaSelectArea>().transform.parent = result.transform;
        Prefab("Result", result);

        GameObject dailyMission = Make("dailyMission");
        foreach (string name in new[] { "dmCase0", "dmCase1", "dmCase2", "dmCase3", "dmCase4", "dmRewardText", "dmRewardCoin" })
        {
            Make(name).transform.parent = dailyMission.transform;
        }
        foreach (string name in new[] { "dmMaxText", "dmNowText" })
        {
            Make(name).AddComponent<Text>().transform.parent = dailyMission.transform;
        }
        MakeButton("ButtonDmNoClear", null).transform.parent = dailyMission.transform;
        Prefab("dailyMission", dailyMission);

        Prefab("ButtonRetry", MakeButton("ButtonRetry", m => FadeManager.Instance.LoadLevel("game", 0.2f, 0.2f)));
        Prefab("ButtonResultRetry", MakeButton("ButtonResultRetry", m =>
        {
            m.setCharaNoSave();
            FadeManager.Instance.LoadLevel("game", 0.2f, 0.2f);
        }));
        Prefab("ButtonRanking", MakeButton("ButtonRanking", m => m.showLeaderBoard()));
        Prefab("ButtonAchievement", MakeButton("ButtonAchievement", m => m.showAchievement()));
        Prefab("ButtonShare", MakeButton("ButtonShare", m => m.OnTweet()));
        Prefab("ButtonReview", MakeButton("ButtonReview", m => m.review()));
        Prefab("ButtonUnlock", MakeButton("ButtonUnlock", m => m.unlock()));
        Prefab("ButtonNoUnlock", MakeButton("ButtonNoUnlock", null));
        Prefab("ButtonLoginBonus", MakeButton("ButtonLoginBonus", m => m.setAdsReward()));
        Prefab("ButtonGift", MakeButton("ButtonGift", m => m.adsPlay()));
        Prefab("ButtonDailyMission", MakeButton("ButtonDailyMission", m => m.dailyMissionView()));
        Prefab("ButtonDailyMissionClear", MakeButton("ButtonDailyMissionClear", m => m.dailyMissionView()));
        Prefab("ButtonBatsu", MakeButton("ButtonBatsu", m => m.dailyMissionClose()));
        Prefab("ButtonDmClear", MakeButton("ButtonDmClear", m => m.dailyMissionClear()));
    }

    static GameObject Make(string name, string tag = "Untagged")
    {
        GameObject obj = new GameObject(name);
        obj.tag = tag;
        return obj;
    }

    static GameObject Prefab(string path, GameObject obj)
    {
        Resources.Add("Prefabs/" + path, obj);
        return obj;
    }

    // A click calls the Master of the scene at the time of the click.
    static GameObject MakeButton(string name, Action<Master> click)
    {
        GameObject obj = Make(name);
        obj.AddComponent<Button>().onClick.AddListener(() =>
        {
            if (click != null)
            {
                click(GameObject.FindGameObjectWithTag("Master").GetComponent<Master>());
            }
        });
        return obj;
    }
}

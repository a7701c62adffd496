using System.Collections.Generic;

public class PlayerData : SavableSingleton<PlayerData>
{
    public int highScore;
    public int point;
    public int charaNo;
    public int tmpCharaNo;
    public int unlockType;
    public Dictionary<string, int> charaUnlock = new Dictionary<string, int>();
    public int adsCount;
    public string adsDate;
    public string dmDate;
    public bool dmClear;
    public int dmTmpNow;
    public int dmCase;
    public int dmMax;
    public int dmCharaNo;
}

using UnityEngine;

/// <summary>
/// Holds the player's saved data. Kept across scene loads like SoundManager; a later copy destroys
/// its own object.
/// </summary>
public class DataManager : MonoBehaviour
{
    private static DataManager instance;

    public int gateLevel;
    public int wearHatNumber = -1; //-1이면 착용한 모자 없음
    public int[] upgradeLevel = new int[15];
    public double currentGold;
    public bool[] getNormalHat = new bool[75];
    public bool bgmOff;
    public bool sfxOff;
    public bool[] tutorial = new bool[2];

    public static DataManager Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(this.gameObject);
            instance = this;
        }
        else
        {
            DestroyObject(this.gameObject);
        }
    }
}

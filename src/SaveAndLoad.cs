/*
 * Keeps one instance across scene loads, holds the chosen language, and pauses the game by setting
 * Time.timeScale to 0, remembering the earlier scale for TimeScaleRestoreController.
 */
using UnityEngine;

public class SaveAndLoad : MonoBehaviour
{
    private static SaveAndLoad instance;

    /// <summary>
    /// 1 is Korean; any other value is Chinese.
    /// </summary>
    public static int languageNum;

    private float stoppedTimeScale = 1f;

    public static SaveAndLoad Instance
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

    public void TimeScaleStopController()
    {
        // Saves the scale that was in force before this stop. Two stops in a row save 0, and the
        // restore then gives back 0.
        stoppedTimeScale = Time.timeScale;
        Time.timeScale = 0f;
    }

    public void TimeScaleRestoreController()
    {
        Time.timeScale = stoppedTimeScale;
    }
}

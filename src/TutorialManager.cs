/*
 * Drives a chain of tutorial panels held in tutorialList, and in Start also gathers English texts
 * into three strings passed to myo.otfile. Start picks the entry point from
 * DataManager.Instance.tutorial: panel 0 when flag 0 is unset, or panel 6 when only flag 1 is
 * unset. Panels 0 to 3 advance through button handlers that hide the current panel, restore time
 * and Invoke the next step by name after a delay. Panels 6 to 8 step directly, and the last one
 * sets flag 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialManager : MonoBehaviour
{
    /// <summary>
    /// One tutorial panel: the object to show, the Text it writes into, and parallel Korean and
    /// English pages. Page 0 is the first text, and page 1 is used only by entries 0 and 7.
    /// </summary>
    [System.Serializable]
    public class TutorialList
    {
        public GameObject tutorialGB;
        public Text explanationText;

        [TextArea]
        public string[] korExplanation;
        [TextArea]
        public string[] engExplanation;
    }

    /// <summary>
    /// Indexed 0 to 8 by the methods below, so it needs at least nine entries.
    /// </summary>
    public TutorialList[] tutorialList;
    public GameObject tutorialStartButton;
    
    public ShopManager shopManager;
    public BoxcardManager boxcardManager;


    /// <summary>
    /// Static, so other scripts can read it without a reference. It is set true when panel 0 opens
    /// and false when step 3 opens.
    /// </summary>
    public static bool puffTutorial;

    //tutorial4
    public Transform spawnPos;
    public GameObject box;
    public Text boxcard0Text;

    //tutorial5
    public Text boxcard1Text;

    //tutorial7
    int tutorial7ClickNumber = 0;    

    private void Start()
    {
        string gameString = "";
        // Each collected text has its line breaks replaced by [n] and ends with \r\n, so every
        // entry sits on one line of the string.
        for (int i = 0; i < tutorialList.Length; i++)
        {
            //text
            gameString = gameString + tutorialList[i].engExplanation[0].Replace("\n", "[n]") + "\r\n";
            // The English text is added to gameString before being replaced by what
            // myo.GettranslateCN returns. gameString keeps the prior text, while the panels later
            // show the replaced one.
            tutorialList[i].engExplanation[0] = myo.GettranslateCN(tutorialList[i].engExplanation[0]);
        }

        //Tutorial0, 7
        gameString = gameString + tutorialList[0].engExplanation[1].Replace("\n", "[n]") + "\r\n";
        // Entries 0 and 7 have a second page that is handled the same way, so both need at least
        // two English pages.
        gameString = gameString + tutorialList[7].engExplanation[1].Replace("\n", "[n]") + "\r\n";
        tutorialList[0].engExplanation[1] = myo.GettranslateCN(tutorialList[0].engExplanation[1]);
        tutorialList[7].engExplanation[1] = myo.GettranslateCN(tutorialList[7].engExplanation[1]);

        //card name
        string cardString = "";
        for (int i = 0; i < boxcardManager.consumableItemEngName.Length; i++)
        {
            cardString = cardString + boxcardManager.consumableItemEngName[i].Replace("\n", "[n]") + "\r\n";
        }

        //shop name
        string shopString = "";
        // shopString holds, in order: hat names, then the name, explanation and price of each
        // in-app item, then upgrade names.
        for (int i = 0; i < shopManager.normalHatPro.Length; i++)
        {
            shopString = shopString + shopManager.normalHatPro[i].engName.Replace("\n", "[n]") + "\r\n";
        }
        for (int i = 0; i < shopManager.iapPro.Length; i++)
        {
            shopString = shopString + shopManager.iapPro[i].engName.Replace("\n", "[n]") + "\r\n";
            shopString = shopString + shopManager.iapPro[i].engExplanation.Replace("\n", "[n]") + "\r\n";
            shopString = shopString + shopManager.iapPro[i].engPrice.Replace("\n", "[n]") + "\r\n";
        }
        for (int i = 0; i < shopManager.upgradePro.Length; i++)
        {
            shopString = shopString + shopManager.upgradePro[i].engName.Replace("\n", "[n]") + "\r\n";
        }

        // The three strings are passed with fixed names every time Start runs, whatever the
        // tutorial progress.
        myo.otfile("tutorial.txt", gameString);
        myo.otfile("boxcard.txt", cardString);
        myo.otfile("shop.txt", shopString);

        if (!DataManager.Instance.tutorial[0] || !DataManager.Instance.tutorial[1])
        {
            SetTutorialText();
        }

        if (!DataManager.Instance.tutorial[0])
        {
            puffTutorial = true;
            tutorialList[0].tutorialGB.SetActive(true);
        }
        // Flag 0 set but flag 1 unset skips ahead to the shop panel. When both flags are set, no
        // panel opens.
        if(!DataManager.Instance.tutorial[1] && DataManager.Instance.tutorial[0])
        {
            tutorialList[6].tutorialGB.SetActive(true);
        }
    }

    void SetTutorialText()
    {        
            // Language 1 uses Korean pages and names. Any other value uses the English ones,
            // already replaced in Start. Every panel gets page 0 here, and the button handlers
            // swap in page 1.
            if (SaveAndLoad.languageNum == 1)
            {
                for (int i = 0; i < tutorialList.Length; i++)
                {
                    tutorialList[i].explanationText.text = tutorialList[i].korExplanation[0];
                }
               
                boxcard0Text.text = shopManager.normalHatPro[0].korName;
                boxcard1Text.text = boxcardManager.consumableItemKorName[1];
            }
            else
            {
                for (int i = 0; i < tutorialList.Length; i++)
                {
                    tutorialList[i].explanationText.text = tutorialList[i].engExplanation[0];
                }
                
                boxcard0Text.text = shopManager.normalHatPro[0].engName;
                boxcard1Text.text = boxcardManager.consumableItemEngName[1];
            }
        
    }

    #region tutorial0(Introduction)
    /// <summary>
    /// First tap on panel 0 shows its second page and reveals tutorialStartButton. It also disables
    /// the panel's Button component so further taps do nothing.
    /// </summary>
    public void TutorialButton_0()
    {
        SoundManager.Instance.ClickSound();

        if (SaveAndLoad.languageNum == 1)
        {
            tutorialList[0].explanationText.text = tutorialList[0].korExplanation[1];
        }
        else
        {
            tutorialList[0].explanationText.text = tutorialList[0].engExplanation[1];
        }

        tutorialStartButton.SetActive(true);
        tutorialList[0].tutorialGB.GetComponent<Button>().enabled = false;
    }
    public void TutorialStartButton_0()
    {
        tutorialList[0].tutorialGB.SetActive(false);
        // Invoke takes the method name as a string, so renaming any Invoke target here breaks the
        // chain without a compile error. The delay counts in scaled time.
        Invoke("Tutorial_1", 3f);
    }
    #endregion

    #region tutorial1(BasicMove)
    void Tutorial_1()
    {
        // Time is paused through SaveAndLoad while the panel is open, and the matching button
        // restores it before hiding the panel.
        SaveAndLoad.Instance.TimeScaleStopController();

        tutorialList[1].tutorialGB.SetActive(true);
    }

    public void TutorialButton_1()
    {
        SoundManager.Instance.ClickSound();

        SaveAndLoad.Instance.TimeScaleRestoreController();
        tutorialList[1].tutorialGB.SetActive(false);
        Invoke("Tutorial_2", 3f);
    }
    #endregion

    #region tutorial2(CloneFunction)
    void Tutorial_2()
    {
        SaveAndLoad.Instance.TimeScaleStopController();

        tutorialList[2].tutorialGB.SetActive(true);
    }

    public void TutorialButton_2()
    {
        SoundManager.Instance.ClickSound();

        SaveAndLoad.Instance.TimeScaleRestoreController();
        tutorialList[2].tutorialGB.SetActive(false);
        Invoke("Tutorial_3", 3f);
    }
    #endregion

    #region tutorial3(Puff)
    void Tutorial_3()
    {
        puffTutorial = false;

        SaveAndLoad.Instance.TimeScaleStopController();
        tutorialList[3].tutorialGB.SetActive(true);
    }
    public void TutorialButton_3()
    {
        SaveAndLoad.Instance.TimeScaleRestoreController();
        tutorialList[3].tutorialGB.SetActive(false);

        // Ends the scheduled chain. Steps 4 and 5 open only through their public methods.
        Invoke("SpawnBox", 2f);
    }
    #endregion

    #region tutorial4(Boxcard0)
    void SpawnBox()
    {
        Instantiate(box, spawnPos.position, Quaternion.identity);
    }

    /// <summary>
    /// Shows the panel only. The matching ButtonClick hides it without touching time or flags.
    /// </summary>
    public void Tutorial_4_Boxcard0()
    {
        tutorialList[4].tutorialGB.SetActive(true);
    }

    public void Tutorial_4_Boxcard0_ButtonClick()
    {
        SoundManager.Instance.ClickSound();
        tutorialList[4].tutorialGB.SetActive(false);
    }
    #endregion

    #region tutorial5(Boxcard1)
    public void Tutorial_5_Boxcard1()
    {
        tutorialList[5].tutorialGB.SetActive(true);
    }
    public void Tutorial_5_Boxcard1_ButtonClick()
    {
        SoundManager.Instance.ClickSound();
        tutorialList[5].tutorialGB.SetActive(false);
    }
    #endregion

    #region tutorial6 (Shop)
    public void TutorialButton_6()
    {
        tutorialList[6].tutorialGB.SetActive(false);
        tutorialList[7].tutorialGB.SetActive(true);
    }
    #endregion

    #region tutorial7 (Lab)
    public void TutorialButton_7()
    {
        // Counts taps on panel 7: tap 0 switches to its second page, tap 1 moves on to panel 8,
        // and later taps only increment the counter.
        if (tutorial7ClickNumber == 0)
        {
            SoundManager.Instance.ClickSound();
            if (SaveAndLoad.languageNum == 1)
            {

                tutorialList[7].explanationText.text = tutorialList[7].korExplanation[1];
            }
            else
            {

                tutorialList[7].explanationText.text = tutorialList[7].engExplanation[1];
            }
        }
        else if(tutorial7ClickNumber == 1)
        {
            SoundManager.Instance.ClickSound();
            tutorialList[7].tutorialGB.SetActive(false);
            tutorialList[8].tutorialGB.SetActive(true);
        }
        tutorial7ClickNumber++;
    }
    #endregion

    #region tutorial8 (Gate)
    public void TutorialButton_8()
    {
        tutorialList[8].tutorialGB.SetActive(false);        
        // Marks tutorial 1 done. While both flags are true, Start opens no panel.
        DataManager.Instance.tutorial[1] = true;
    }
    #endregion
}

/*
 * Runs the shop screen: it switches between the shop's panels, prices and buys stat upgrades,
 * fills the in-app purchase labels, and shows hats grouped in sets of three that can be worn.
 * Upgrade levels, gold, owned hats and the worn hat live on DataManager.Instance, and this class
 * turns them into prices, label text and stat fields written onto gameManager. Data flows in one
 * order: SetHatPossess sets hatSetCollected, IncreaseUpgradeAbilityByHatSetBonus turns those flags
 * into bonus amounts, UpgradeAbilityApply writes stats from them, and SetUpgradeExplanationText
 * prints those stats. SaveAndLoad.languageNum 1 picks the Korean fields; any other value runs the
 * English fields through myo.GettranslateCN.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ShopManager : MonoBehaviour
{
    /// <summary>
    /// Inspector-set tuning for one upgrade slot; the slot's position in upgradePro is also its
    /// index into DataManager.Instance.upgradeLevel, into upgradeList and into the fixed
    /// assignments in UpgradeAbilityApply.
    /// </summary>
    [Serializable]
    public class UpgradeProperty
    {
        public string korName;
        public string engName;
        /// <summary>
        /// Stat gained per level; UpgradeAbilityApply multiplies it by the current level.
        /// </summary>
        public float increaseStatsAmount;
        public double basicPrice;
        public double increasePrice;
        /// <summary>
        /// The price increase is level^1.4 × increasePrice × increasePriceRatio, rounded down to a
        /// multiple of 10 and added to basicPrice.
        /// </summary>
        public float increasePriceRatio;
        /// <summary>
        /// Derived rather than authored: it is recomputed from the saved level in Start and again
        /// after each purchase.
        /// </summary>
        public double currentPrice;
        /// <summary>
        /// Buying is allowed while the level is below this; once the level reaches it, the price
        /// label shows MAX.
        /// </summary>
        public int maxLevel;
        /// <summary>
        /// Sum of hatSetBonusAmount over every collected set that targets this slot;
        /// IncreaseUpgradeAbilityByHatSetBonus rebuilds it from zero.
        /// </summary>
        public float currentHatSetBonusAmount;
    }

    /// <summary>
    /// UI texts of one upgrade row, matched to upgradePro by index.
    /// </summary>
    [Serializable]
    public class UpgradeList
    {
        public Text titleText;
        public Text explanationText;
        public Text currentPriceText;
        public GameObject unlockImage;
    }

    /// <summary>
    /// Label data for one in-app purchase entry, copied into iapList by index in InitShopText.
    /// </summary>
    [Serializable]
    public class IapProperty
    {
        public string korName;
        public string engName;
        [TextArea]
        public string korExplanation;
        [TextArea]
        public string engExplanation;
        public string korPrice; //사용자에게 보여질 가격 텍스트
        public string engPrice; //사용자에게 보여질 가격 텍스트
    }

    [Serializable]
    public class IapList
    {
        public Text titleText;
        public Text explanationText;
        public Text currentPriceText;
    }

    /// <summary>
    /// One hat; its index in normalHatPro is the hat number used by
    /// DataManager.Instance.getNormalHat, by hatSprite, by wearHatNumber and by HatSetInfo.hatNum.
    /// </summary>
    [Serializable]
    public class HatProperty
    {
        public string korName;
        public string engName;
        public Sprite hatSprite;
        /// <summary>
        /// Indexes into cardManager.cardProperty; each entry adds one line to the hat's
        /// explanation.
        /// </summary>
        public int[] cardAbilityNum;
        /// <summary>
        /// Fraction added to max health while this hat is worn, e.g. 0.2 multiplies max health by
        /// 1.2.
        /// </summary>
        public float hpEfficient;
    }

    /// <summary>
    /// UI of one set row; array index j is the slot that shows hat number hatNum[j] of the
    /// HatSetInfo with the same set index.
    /// </summary>
    [Serializable]
    public class HatSetList
    {
        public Text setBonusLeftText;
        public Text setBonusRightText;
        public Image[] hatImage = new Image[3];
        public Text[] titleText = new Text[3];
        public Text[] explanationText = new Text[3];
        public Text[] equippedText = new Text[3];
        public Button[] equippedButton = new Button[3];
        public GameObject[] unlockImage = new GameObject[3];
    }

    /// <summary>
    /// Makeup of one set of three hats, and the upgrade bonus it grants once all three are owned.
    /// </summary>
    [Serializable]
    public class HatSetInfo
    {
        /// <summary>
        /// Written by SetHatPossess and read by IncreaseUpgradeAbilityByHatSetBonus.
        /// </summary>
        public bool hatSetCollected;
        /// <summary>
        /// Index into upgradePro of the upgrade this set boosts.
        /// </summary>
        public int hatSetBonusNum;
        public float hatSetBonusAmount;
        /// <summary>
        /// Hat numbers in the set's three slots; CheckCurrentRowColumn searches these to find where
        /// a hat is shown.
        /// </summary>
        public int[] hatNum = new int[3];
    }

    public GameManager gameManager;
    public CardManager cardManager;

    /// <summary>
    /// Tab panels; ClickShopTap shows the one at the given index and hides the rest.
    /// </summary>
    public GameObject[] shopPanel;

    /// <summary>
    /// Sized for 15 upgrade slots; UpgradeAbilityApply and SetUpgradeExplanationText address
    /// indices 0 to 14 directly, so the Inspector order decides which stat each slot drives.
    /// </summary>
    public UpgradeProperty[] upgradePro = new UpgradeProperty[15];
    public UpgradeList[] upgradeList = new UpgradeList[15];

    public IapProperty[] iapPro = new IapProperty[6];
    public IapList[] iapList = new IapList[6];

    /// <summary>
    /// Sized for 75 hats, which fill the 25 sets × 3 slots of normalHatList and normalHatSetInfo;
    /// those two are matched by set index.
    /// </summary>
    public HatProperty[] normalHatPro = new HatProperty[75];
    public HatSetList[] normalHatList = new HatSetList[25];
    public HatSetInfo[] normalHatSetInfo = new HatSetInfo[25];

    /// <summary>
    /// Index 0 is the button sprite for a hat that can be worn, index 1 the sprite for the hat
    /// being worn.
    /// </summary>
    public Sprite[] wearButtonStateSprite;
    /// <summary>
    /// Worn-hat sprites indexed by hat number, shown on the player UI image and on the player's
    /// sprite renderer.
    /// </summary>
    public Sprite[] hatSprite;
    public Image playerHatUIImage;
    public SpriteRenderer playerHatSpriteRenderer;

    public Color hatSetDisabledColor;
    public Color hatSetActiveColor;

    public Text shopTitleText;

    /// <summary>
    /// Set and slot of the hat currently marked as worn; both are -1 until a hat is first equipped,
    /// and they are used to reset that slot's button before another is marked.
    /// </summary>
    private int row = -1;
    private int column = -1;
    private bool notStartShopTap; //start 함수 들어오기전에 ClickshopTap 함수가 호출되는것을 방지하는 용도.
    private bool notPlaySFXFirst; //처음 착용 표시할 때 효과음 재생 방지용 변수

    /// <summary>
    /// Finds the first set and slot holding hatNumber, scanning sets in order; when no slot holds
    /// it, row and column keep their previous values.
    /// </summary>
    private void CheckCurrentRowColumn(int hatNumber)
    {
        for (int i = 0; i < normalHatSetInfo.Length; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                if (normalHatSetInfo[i].hatNum[j] == hatNumber)
                {
                    row = i;
                    column = j;
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Shows the tab at slotNum and hides the others. The first call, from Start, plays no sound
    /// because notStartShopTap is still false. A slotNum outside 0 to 2 still toggles the panels
    /// but leaves the title text unchanged.
    /// </summary>
    public void ClickShopTap(int slotNum)
    {
        if (notStartShopTap)
        {
            SoundManager.Instance.MenuChangeSound();
        }

        for (int i = 0; i < shopPanel.Length; i++)
        {
            if (slotNum == i)
            {
                shopPanel[i].SetActive(true);
            }
            else
            {
                shopPanel[i].SetActive(false);
            }
        }

        if (SaveAndLoad.languageNum == 1)
        {
            if (slotNum == 0)
            {
                shopTitleText.text = "업그레이드";
            }
            else if (slotNum == 1)
            {
                shopTitleText.text = "장비";
            }
            else if (slotNum == 2)
            {
                shopTitleText.text = "서플라이 디팟";
            }
        }
        else
        {
            if (slotNum == 0)
            {
                shopTitleText.text = "升级";
            }
            else if (slotNum == 1)
            {
                shopTitleText.text = "装备";
            }
            else if (slotNum == 2)
            {
                shopTitleText.text = "补给站";
            }
        }

        notStartShopTap = true;
    }

    // Use this for initialization
    void Start()
    {
        // Order matters: prices must exist before InitShopText prints them, and the hat buttons
        // need their sprites and listeners before the saved hat is marked as worn.
        ClickShopTap(0);

        CalculateCurrentUpgradePrice();

        InitShopText();

        SetUpgradeExplanationText();

        InitSetHatInfo();

        // A negative wearHatNumber means no hat is worn, so no slot is marked.
        if (DataManager.Instance.wearHatNumber >= 0)
        {
            HatEquippedButtonClicked(DataManager.Instance.wearHatNumber); //게임 껐다키면 착용중으로 표시되도록 설정
        }
        notPlaySFXFirst = true;
    }

    //save 파일 로드시 쓰임
    private void CalculateCurrentUpgradePrice()
    {
        // Example: basicPrice 50, increasePrice 100, ratio 1, level 2 gives 2^1.4 ≈ 2.639, then
        // ×100 = 263.9, /10 floored to 26, ×10 = 260, so the price is 310. Level 0 gives just
        // basicPrice. PurchaseUpgrade repeats this formula, and both copies must stay identical.
        for (int i = 0; i < upgradePro.Length; i++)
        {
            upgradePro[i].currentPrice = upgradePro[i].basicPrice + Mathf.FloorToInt((float)(Mathf.Pow(DataManager.Instance.upgradeLevel[i], 1.4f) * upgradePro[i].increasePrice * upgradePro[i].increasePriceRatio) / 10f) * 10f;
        }
    }

    /// <summary>
    /// Fills upgrade titles and prices and all in-app purchase labels. Prices print with no
    /// decimals, and an upgrade already at maxLevel shows MAX instead.
    /// </summary>
    private void InitShopText()
    {
        if (SaveAndLoad.languageNum == 1)
        {
            for (int i = 0; i < upgradeList.Length; i++)
            {
                upgradeList[i].titleText.text = "" + upgradePro[i].korName;

                if (upgradePro[i].maxLevel > DataManager.Instance.upgradeLevel[i])
                {
                    upgradeList[i].currentPriceText.text = "" + upgradePro[i].currentPrice.ToString("0");
                }
                else
                {
                    upgradeList[i].currentPriceText.text = "MAX";
                }
            }

            for (int i = 0; i < iapList.Length; i++)
            {
                iapList[i].titleText.text = "" + iapPro[i].korName;
                iapList[i].explanationText.text = "" + iapPro[i].korExplanation;
                iapList[i].currentPriceText.text = "" + iapPro[i].korPrice;
            }
        }
        else
        {
            for (int i = 0; i < upgradeList.Length; i++)
            {
                upgradeList[i].titleText.text = "" + myo.GettranslateCN(upgradePro[i].engName);

                if (upgradePro[i].maxLevel > DataManager.Instance.upgradeLevel[i])
                {
                    upgradeList[i].currentPriceText.text = "" + upgradePro[i].currentPrice.ToString("0");
                }
                else
                {
                    upgradeList[i].currentPriceText.text = "MAX";
                }
            }

            for (int i = 0; i < iapList.Length; i++)
            {
                iapList[i].titleText.text = "" + myo.GettranslateCN(iapPro[i].engName);
                iapList[i].explanationText.text = "" + myo.GettranslateCN(iapPro[i].engExplanation);
                iapList[i].currentPriceText.text = "" + myo.GettranslateCN(iapPro[i].engPrice);
            }
        }
    }

    /// <summary>
    /// A purchase needs enough gold and a level below maxLevel. If either check fails, only the
    /// error sound plays and nothing else changes.
    /// </summary>
    public void PurchaseUpgrade(int num)
    {
        if (DataManager.Instance.currentGold >= upgradePro[num].currentPrice
                && upgradePro[num].maxLevel > DataManager.Instance.upgradeLevel[num])
        {
            SoundManager.Instance.BuySound();
            DataManager.Instance.currentGold -= upgradePro[num].currentPrice;
            DataManager.Instance.upgradeLevel[num]++;

            // Reprices from the new level, so the label then shows the cost of the next level.
            upgradePro[num].currentPrice = upgradePro[num].basicPrice + Mathf.FloorToInt((float)(Mathf.Pow(DataManager.Instance.upgradeLevel[num], 1.4f) * upgradePro[num].increasePrice * upgradePro[num].increasePriceRatio) / 10f) * 10f;
            if (upgradePro[num].maxLevel > DataManager.Instance.upgradeLevel[num])
            {
                upgradeList[num].currentPriceText.text = "" + upgradePro[num].currentPrice.ToString("0");
            }
            else
            {
                upgradeList[num].currentPriceText.text = "MAX";
            }

            // Stats are reapplied before the explanation text is rebuilt, because that text reads
            // gameManager's fields.
            gameManager.SetGoldText();
            UpgradeAbilityApply();
            SetUpgradeExplanationText();
        }
        else
        {
            SoundManager.Instance.ErrorSound();
        }
    }

    /// <summary>
    /// Refreshes every set row from DataManager.Instance.getNormalHat and recomputes
    /// hatSetCollected; it must run before IncreaseUpgradeAbilityByHatSetBonus for the bonuses to
    /// match current ownership.
    /// </summary>
    public void SetHatPossess()
    {
        for(int i = 0; i < normalHatList.Length; i++)
        {
            int count = 0; //이 변수가 3이되면 세트보너스 활성화

            for(int j = 0; j < 3; j++)
            {
                // An unowned hat shows a black silhouette and a hidden name, and its wear button
                // is disabled.
                if(!DataManager.Instance.getNormalHat[normalHatSetInfo[i].hatNum[j]])
                {
                    normalHatList[i].hatImage[j].color = Color.black;
                    normalHatList[i].titleText[j].text = "???";
                    normalHatList[i].explanationText[j].text = "???";
                    normalHatList[i].equippedText[j].text = "";
                    normalHatList[i].equippedButton[j].interactable = false;
                }
                else
                {
                    normalHatList[i].hatImage[j].color = Color.white;
                    if (SaveAndLoad.languageNum == 1)
                    {
                        normalHatList[i].titleText[j].text = normalHatPro[normalHatSetInfo[i].hatNum[j]].korName;
                    }
                    else
                    {
                        normalHatList[i].titleText[j].text = myo.GettranslateCN(normalHatPro[normalHatSetInfo[i].hatNum[j]].engName);
                    }
                    normalHatList[i].explanationText[j].text = SetHatExplanationString(i, j);
                    if (SaveAndLoad.languageNum == 1)
                    {
                        normalHatList[i].equippedText[j].text = "착용";
                    }
                    else
                    {
                        normalHatList[i].equippedText[j].text = "Wear";
                    }
                    normalHatList[i].equippedButton[j].interactable = true;
                    count++;
                }
            }

            // The set counts as complete only when all three slots are owned; count cannot exceed
            // 3.
            if (count >= 3)
            {
                normalHatSetInfo[i].hatSetCollected = true;
                normalHatList[i].setBonusLeftText.color = hatSetActiveColor;
            }
            else
            {
                normalHatSetInfo[i].hatSetCollected = false;
                normalHatList[i].setBonusLeftText.color = hatSetDisabledColor;
            }

            if (SaveAndLoad.languageNum == 1)
            {
                // hatSetBonusAmount is a fraction shown as a percent, e.g. 0.05 prints +5%.
                normalHatList[i].setBonusLeftText.text = "" + upgradePro[normalHatSetInfo[i].hatSetBonusNum].korName + " +" + (normalHatSetInfo[i].hatSetBonusAmount * 100).ToString("0") + "% 효율";
            }
            else
            {
                normalHatList[i].setBonusLeftText.text = "" + myo.GettranslateCN(upgradePro[normalHatSetInfo[i].hatSetBonusNum].engName) + " +" + (normalHatSetInfo[i].hatSetBonusAmount * 100).ToString("0") + "% 效率";
            }
            // Shows ownership progress, such as 2/3.
            normalHatList[i].setBonusRightText.text = "" + count + "/3";
        }
    }

    /// <summary>
    /// Clears every slot first so repeated calls do not stack, then adds each collected set's
    /// amount to its target slot. Two collected sets that boost slot 2 by 0.1 and 0.05 leave it at
    /// 0.15.
    /// </summary>
    public void IncreaseUpgradeAbilityByHatSetBonus()
    {
        for(int i = 0; i < upgradePro.Length; i++)
        {
            upgradePro[i].currentHatSetBonusAmount = 0f;
        }

        for(int i = 0; i < normalHatSetInfo.Length; i++)
        {
            if(normalHatSetInfo[i].hatSetCollected)
            {
                upgradePro[normalHatSetInfo[i].hatSetBonusNum].currentHatSetBonusAmount += normalHatSetInfo[i].hatSetBonusAmount;
            }
        }
    }

    /// <summary>
    /// Writes every upgrade-derived stat onto gameManager. Slots 0 to 9 scale by (1 + set bonus).
    /// Slots 10 to 14 ignore set bonuses and add a fixed base, so at level 0 they give 150, 2, 0.5,
    /// 1 and 0.3.
    /// </summary>
    public void UpgradeAbilityApply()
    {
        if(DataManager.Instance.wearHatNumber >= 0)
        {
            // Example: basicMaxHealth 100, level 3, 10 per level, set bonus 0.1 and worn-hat
            // hpEfficient 0.2 give 130 × 1.1 = 143, then × 1.2 = 171.6.
            gameManager.maxHealth = (gameManager.basicMaxHealth + (DataManager.Instance.upgradeLevel[0] * upgradePro[0].increaseStatsAmount)) * (1 + upgradePro[0].currentHatSetBonusAmount) * (1f + normalHatPro[DataManager.Instance.wearHatNumber].hpEfficient);
        }
        else
        {
            gameManager.maxHealth = (gameManager.basicMaxHealth + (DataManager.Instance.upgradeLevel[0] * upgradePro[0].increaseStatsAmount)) * (1 + upgradePro[0].currentHatSetBonusAmount);
        }
        
        gameManager.decreaseHpDownSpeed = (DataManager.Instance.upgradeLevel[1] * upgradePro[1].increaseStatsAmount) * (1 + upgradePro[1].currentHatSetBonusAmount);
        gameManager.defensePoint = (gameManager.basicDefensePoint + (DataManager.Instance.upgradeLevel[2] * upgradePro[2].increaseStatsAmount)) * (1 + upgradePro[2].currentHatSetBonusAmount);
        gameManager.increaseAdditionalHp = (DataManager.Instance.upgradeLevel[3] * upgradePro[3].increaseStatsAmount) * (1 + upgradePro[3].currentHatSetBonusAmount);
        gameManager.increaseAdditionalExp = (DataManager.Instance.upgradeLevel[4] * upgradePro[4].increaseStatsAmount) * (1 + upgradePro[4].currentHatSetBonusAmount);
        gameManager.startFurtherDistance = (DataManager.Instance.upgradeLevel[5] * upgradePro[5].increaseStatsAmount) * (1 + upgradePro[5].currentHatSetBonusAmount);
        gameManager.increaseGetGoldAmount = (DataManager.Instance.upgradeLevel[6] * upgradePro[6].increaseStatsAmount) * (1 + upgradePro[6].currentHatSetBonusAmount);
        gameManager.increasePuffScale = (DataManager.Instance.upgradeLevel[7] * upgradePro[7].increaseStatsAmount) * (1 + upgradePro[7].currentHatSetBonusAmount);
        gameManager.increasePuffTime = (DataManager.Instance.upgradeLevel[8] * upgradePro[8].increaseStatsAmount) * (1 + upgradePro[8].currentHatSetBonusAmount);
        // Starts from 1 and truncates after the bonus: level 2 at 1 per level with bonus 0.1 gives
        // 3 × 1.1 = 3.3, stored as 3.
        gameManager.maxPuffNumber = (int)(((DataManager.Instance.upgradeLevel[9] * upgradePro[9].increaseStatsAmount) + 1) * (1 + upgradePro[9].currentHatSetBonusAmount));
        gameManager.consumableStartFurtherDistance = (DataManager.Instance.upgradeLevel[10] * upgradePro[10].increaseStatsAmount) + 150;
        gameManager.consumableIncreaseGetGoldAmount = (DataManager.Instance.upgradeLevel[11] * upgradePro[11].increaseStatsAmount) + 2f;
        gameManager.consumableEternityIncreaseHp = (DataManager.Instance.upgradeLevel[12] * upgradePro[12].increaseStatsAmount) + 0.5f;
        gameManager.consumableMaxPuffIncrease = (int)((DataManager.Instance.upgradeLevel[13] * upgradePro[13].increaseStatsAmount) + 1);
        gameManager.consumableBonusLifeRecoverAmout = (DataManager.Instance.upgradeLevel[14] * upgradePro[14].increaseStatsAmount) + 0.3f;

        gameManager.SetHealthText();
    }

    /// <summary>
    /// Describes each upgrade from the values UpgradeAbilityApply last wrote, so it must run after
    /// that method to be current. Fraction stats are multiplied by 100 and shown as whole percents,
    /// e.g. 0.25 shows 25%; defense shows one optional decimal.
    /// </summary>
    public void SetUpgradeExplanationText()
    {
        if (SaveAndLoad.languageNum == 1)
        {
            upgradeList[0].explanationText.text = "최대 체력 " + (gameManager.maxHealth).ToString("0");
            upgradeList[1].explanationText.text = "체력 감소 속도 -" + (gameManager.decreaseHpDownSpeed * 100).ToString("0") + "%";
            upgradeList[2].explanationText.text = "방어력 " + (gameManager.defensePoint).ToString("0.#");
            upgradeList[3].explanationText.text = "고기로부터 얻는 체력 +" + (gameManager.increaseAdditionalHp * 100).ToString("0") + "%";
            upgradeList[4].explanationText.text = "고기로부터 얻는 진화포인트 +" + (gameManager.increaseAdditionalExp * 100).ToString("0") + "%";
            upgradeList[5].explanationText.text = "시작 거리 " + gameManager.startFurtherDistance.ToString("0");
            upgradeList[6].explanationText.text = "골드 획득량 +" + (gameManager.increaseGetGoldAmount * 100).ToString("0") + "%";
            upgradeList[7].explanationText.text = "스킬 몸의 크기 +" + (gameManager.increasePuffScale * 100).ToString("0") + "%";
            upgradeList[8].explanationText.text = "스킬 지속시간 +" + (gameManager.increasePuffTime * 100).ToString("0") + "%";
            upgradeList[9].explanationText.text = "스킬 최대치 +" + gameManager.maxPuffNumber;
            upgradeList[10].explanationText.text = "이번 게임에서 " + gameManager.consumableStartFurtherDistance.ToString("0") + "m 만큼 이동한 상태로 시작한다.";
            upgradeList[11].explanationText.text = "이번 게임에서 골드를 +" + (gameManager.consumableIncreaseGetGoldAmount * 100).ToString("0") + "% 추가로 획득한다.";
            upgradeList[12].explanationText.text = "이번 게임에서 고기를 먹을 때마다 " + gameManager.consumableEternityIncreaseHp.ToString("0.#") + " 의 체력을 영구적으로 획득한다.";
            upgradeList[13].explanationText.text = "이번 게임에서 스킬 최대치 +" + gameManager.consumableMaxPuffIncrease.ToString("0");
            upgradeList[14].explanationText.text = "이번 게임에서 죽었을 때 " + (gameManager.consumableBonusLifeRecoverAmout * 100).ToString("0") + "% 의 체력을 회복하고 부활한다.";
        }
        else
        {
            upgradeList[0].explanationText.text = "最大生命 " + (gameManager.maxHealth).ToString("0");
            upgradeList[1].explanationText.text = "生命流失 -" + (gameManager.decreaseHpDownSpeed * 100).ToString("0") + "%";
            upgradeList[2].explanationText.text = "护甲 " + (gameManager.defensePoint).ToString("0.#");
            upgradeList[3].explanationText.text = "从肉中获取 +" + (gameManager.increaseAdditionalHp * 100).ToString("0") + "% 生命值";
            upgradeList[4].explanationText.text = "从肉中获取 +" + (gameManager.increaseAdditionalExp * 100).ToString("0") + "% 进化点数";
            upgradeList[5].explanationText.text = "Start " + gameManager.startFurtherDistance.ToString("0") + " further";
            upgradeList[6].explanationText.text = "金币获取 +" + (gameManager.increaseGetGoldAmount * 100).ToString("0") + "%";
            upgradeList[7].explanationText.text = "身体大小技能 +" + (gameManager.increasePuffScale * 100).ToString("0") + "%";
            upgradeList[8].explanationText.text = "技能持续时间 +" + (gameManager.increasePuffTime * 100).ToString("0") + "%";
            upgradeList[9].explanationText.text = "技能上限 +" + gameManager.maxPuffNumber;
            upgradeList[10].explanationText.text = "本局游戏, 跳过 " + gameManager.consumableStartFurtherDistance.ToString("0") + "m 开始.";
            upgradeList[11].explanationText.text = "本局游戏, 金币获取 +" + (gameManager.consumableIncreaseGetGoldAmount * 100).ToString("0") + "%";
            upgradeList[12].explanationText.text = "本局游戏, 吃肉会永久获得 " + gameManager.consumableEternityIncreaseHp.ToString("0.#") + " 生命.";
            upgradeList[13].explanationText.text = "本局游戏, 技能上限 +" + gameManager.consumableMaxPuffIncrease.ToString("0");
            upgradeList[14].explanationText.text = "本局游戏, 转生获得 " + (gameManager.consumableBonusLifeRecoverAmout * 100).ToString("0") + "% 生命.";
        }
    }

    /// <summary>
    /// Assigns each slot's hat sprite and hooks up its wear button. The hat number is copied into a
    /// local declared inside the loop, so each listener captures its own value. Listeners are added
    /// rather than replaced, so a second call would run HatEquippedButtonClicked twice per click.
    /// </summary>
    private void InitSetHatInfo()
    {
        for(int i = 0; i < normalHatList.Length; i++)
        {
            for(int j = 0; j < 3; j++)
            {
                // A missing image only skips the sprite; the button listener is still added.
                if (normalHatList[i].hatImage[j] != null)
                {
                    normalHatList[i].hatImage[j].sprite = normalHatPro[normalHatSetInfo[i].hatNum[j]].hatSprite;
                }
                
                int hatNumber = normalHatSetInfo[i].hatNum[j];
                normalHatList[i].equippedButton[j].onClick.AddListener(delegate { HatEquippedButtonClicked(hatNumber); });
            }
        }
    }

    /// <summary>
    /// Builds a hat's description: its health bonus as a percent, then either a fixed line for hats
    /// 37 and 74 or one "+1" line per card in cardAbilityNum, named from cardManager.cardProperty.
    /// A hat with an empty cardAbilityNum gets only the health line.
    /// </summary>
    private string SetHatExplanationString(int i, int j)
    {
        string tempString;

        if (SaveAndLoad.languageNum == 1)
        {
            tempString = "체력 보너스+" + (normalHatPro[normalHatSetInfo[i].hatNum[j]].hpEfficient * 100).ToString("0") + "%";

            if ((normalHatSetInfo[i].hatNum[j] == 37) || (normalHatSetInfo[i].hatNum[j] == 74))
            {
                tempString = tempString + "\n" + "무작위 3개의 돌연변이";
            }
            else
            {
                for (int k = 0; k < normalHatPro[normalHatSetInfo[i].hatNum[j]].cardAbilityNum.Length; k++)
                {
                    tempString = tempString + "\n" + cardManager.cardProperty[normalHatPro[normalHatSetInfo[i].hatNum[j]].cardAbilityNum[k]].korName + " +1";
                }
            }
        }
        else
        {
            tempString = "生命值加成+" + (normalHatPro[normalHatSetInfo[i].hatNum[j]].hpEfficient * 100).ToString("0") + "%";

            if ((normalHatSetInfo[i].hatNum[j] == 37) || (normalHatSetInfo[i].hatNum[j] == 74))
            {
                tempString = tempString + "\n" + "随机3项突变";
            }
            else
            {
                for (int k = 0; k < normalHatPro[normalHatSetInfo[i].hatNum[j]].cardAbilityNum.Length; k++)
                {
                    tempString = tempString + "\n" + myo.GettranslateCN(cardManager.cardProperty[normalHatPro[normalHatSetInfo[i].hatNum[j]].cardAbilityNum[k]].engName) + " +1";
                }
            }
        }

        return tempString;
    }

    /// <summary>
    /// Moves the worn mark from the previous slot to the slot of hatNumber, stores the choice on
    /// DataManager.Instance and updates both player hat sprites. It ends by reapplying stats,
    /// because the worn hat's hpEfficient feeds into maxHealth.
    /// </summary>
    private void HatEquippedButtonClicked(int hatNumber)
    {
        // Only the call from Start, when the saved hat is restored, plays no click. Every click
        // plays it, the first one too when no hat was saved.
        if (notPlaySFXFirst)
        {
            SoundManager.Instance.ClickSound();
        }

        notPlaySFXFirst = true;

        // Resets the previously worn slot first; this step is skipped on the first equip, while
        // row is still -1.
        if (row >= 0)
        {
            normalHatList[row].equippedButton[column].GetComponent<Image>().sprite = wearButtonStateSprite[0];
            if (SaveAndLoad.languageNum == 1)
            {
                normalHatList[row].equippedText[column].text = "착용";
            }
            else
            {
                normalHatList[row].equippedText[column].text = "Wear";
            }
        }

        DataManager.Instance.wearHatNumber = hatNumber;

        if (DataManager.Instance.wearHatNumber >= 0)
        {
            playerHatUIImage.sprite = hatSprite[DataManager.Instance.wearHatNumber];
            playerHatSpriteRenderer.sprite = hatSprite[DataManager.Instance.wearHatNumber];
        }

        // Row and column now point at the new hat's slot and are kept for the next switch.
        CheckCurrentRowColumn(hatNumber);
        normalHatList[row].equippedButton[column].GetComponent<Image>().sprite = wearButtonStateSprite[1];
        if (SaveAndLoad.languageNum == 1)
        {
            normalHatList[row].equippedText[column].text = "착용중";
        }
        else
        {
            normalHatList[row].equippedText[column].text = "Equipped";
        }

        UpgradeAbilityApply();
        SetUpgradeExplanationText();
    }
}

/*
 * Turns the shop's hats and upgrades into the run's stats and shows health, puff count and gold as
 * text. Awake asks ShopManager to rebuild hat ownership, then the set bonuses, then the upgrades,
 * and only after that sets the gold text. Starting the game and applying the worn hat's cards
 * happen only when other code calls for them.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public ShopManager shopManager;
    public CardManager cardManager;

    public Text healthText;
    public Text puffNumberText;
    public Text goldText;

    public float basicMaxHealth;
    public float maxHealth;
    public float currentHealth;
    public float basicDefensePoint;
    public float defensePoint;
    public float decreaseHpDownSpeed;
    public float increaseAdditionalHp;
    public float increaseAdditionalExp;
    public float startFurtherDistance;
    public float increaseGetGoldAmount;
    public float increasePuffScale;
    public float increasePuffTime;
    public int maxPuffNumber;
    public int currentPuffNumber;
    public float currentPuffChargeTime;

    public float consumableStartFurtherDistance;
    public float consumableIncreaseGetGoldAmount;
    public float consumableEternityIncreaseHp;
    public int consumableMaxPuffIncrease;
    public float consumableBonusLifeRecoverAmout;

    public bool isGameStart;

    /// <summary>
    /// Ownership comes first: the set bonuses read hatSetCollected, and the stats read the bonuses.
    /// </summary>
    void Awake()
    {
        shopManager.SetHatPossess();
        shopManager.IncreaseUpgradeAbilityByHatSetBonus();
        shopManager.UpgradeAbilityApply();
        SetGoldText();
    }

    public void SetHealthText()
    {
        // Both values are rounded to whole numbers, so 99.6 of 120 shows as "100/120".
        healthText.text = currentHealth.ToString("0") + "/" + maxHealth.ToString("0");
    }

    public void SetPuffNumberText()
    {
        puffNumberText.text = "" + currentPuffNumber;
    }

    public void SetGoldText()
    {
        // Depends on DataManager.Instance, which is null until DataManager's Awake has run. A gold
        // value of 3000.4 shows as "3000".
        goldText.text = DataManager.Instance.currentGold.ToString("0");
    }

    /// <summary>
    /// Each card the worn hat lists gains a level; hats 37 and 74 give three random cards instead.
    /// </summary>
    public void ApplyHatCardAbility()
    {
        int hatNumber = DataManager.Instance.wearHatNumber;
        if (hatNumber < 0)
        {
            return;
        }

        if (hatNumber == 37 || hatNumber == 74)
        {
            for (int i = 0; i < 3; i++)
            {
                // Range leaves out its upper bound, so every pick is a valid card index. The same
                // card can be picked more than once, gaining up to three levels.
                cardManager.cardProperty[UnityEngine.Random.Range(0, cardManager.cardProperty.Length)].level++;
            }
        }
        else
        {
            // With the scene's data, hat 2 raises cards 2 and 3.
            foreach (int cardNum in shopManager.normalHatPro[hatNumber].cardAbilityNum)
            {
                cardManager.cardProperty[cardNum].level++;
            }
        }
    }

    public void ActivateStartTrigger()
    {
        isGameStart = true;
    }
}

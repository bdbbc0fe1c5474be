/*
 * Checks the shop screen after loading: tab panels and titles in both languages, upgrade prices
 * and stats, hat cards and the worn hat, purchases and refusals, hat set bonuses, and the locks
 * set by gate level. Every test loads a fresh scene, optionally with an edited save. Each test
 * then reads texts, sprites, colours and save fields, and compares the recorded effect clips.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : SceneTest
{
    [Theory]
    [InlineData(1, "서플라이 디팟")]
    [InlineData(0, "补给站")]
    public void TabShowsItsPanelAndTitleWithTheMenuSound(int languageNum, string title)
    {
        Load(languageNum);
        Assert.Empty(Effects());
        Click("Tab2");
        // The shop has three panels, and Tab2 shows only the third. Tab clicks play
        // menuChangeClip, while loading plays no effect.
        Assert.Equal(new[] { false, false, true }, scene.shop.shopPanel.Select(p => p.activeSelf));
        Assert.Equal(title, TextOf("ShopTitle"));
        Assert.Equal(new[] { "menuChangeClip" }, Effects());
    }

    [Theory]
    [InlineData(1, "최대 체력", "₩1,200", "최대 체력 150", "착용중")]
    [InlineData(0, "最大生命", "¥6", "最大生命 150", "Equipped")]
    public void StartShowsPricesNamesStatsAndTheSavedHat(int languageNum, string title, string itemPrice, string explanation, string equipped)
    {
        Load(languageNum, data => { data.upgradeLevel[1] = 2; data.wearHatNumber = 4; });
        // basicPrice + floor(level^1.4 x increasePrice x ratio / 10) x 10
        Assert.Equal("560", TextOf("Upgrade0Price"));
        Assert.Equal("360", TextOf("Upgrade1Price"));
        Assert.Equal("MAX", TextOf("Upgrade14Price"));
        Assert.Equal(title, TextOf("Upgrade0Title"));
        Assert.Equal(itemPrice, TextOf("Item5Price"));
        // (100 + 3 x 10) x 1.05 for set 0 x 1.10 for hat 4
        Assert.Equal(explanation, TextOf("Upgrade0Explanation"));
        Assert.Same(scene.shop.hatSprite[5], Object("Hat5Image").GetComponent<Image>().sprite);
        Assert.Equal(equipped, TextOf("Hat4WearText"));
        Assert.Equal("EquippedButton", Object("Wear4").GetComponent<Image>().sprite.name);
        Assert.Empty(Effects());
    }

    [Fact]
    public void PurchaseTakesGoldAtTheOldPriceAndRenewsTheRow()
    {
        Load();
        Click("Buy0");
        Assert.Equal(new[] { "buyClip" }, Effects());
        // 3000 default gold minus the old price of 560 leaves 2440, and level 4 then costs 790.
        // Health becomes (100 + 40) × 1.05, which is 147.
        Assert.Equal(2440, scene.data.currentGold);
        Assert.Equal(4, scene.data.upgradeLevel[0]);
        Assert.Equal("790", TextOf("Upgrade0Price"));
        Assert.Equal("2440", TextOf("GoldText"));
        Assert.Equal("최대 체력 147", TextOf("Upgrade0Explanation"));
    }

    [Fact]
    public void PurchaseIsRefusedWithoutGoldAndAtMaxLevel()
    {
        Load(1, data => { data.currentGold = 559; data.upgradeLevel[13] = 2; });
        // 559 is one short of the 560 price, so the save stays unchanged and errorClip plays.
        Click("Buy0");
        Assert.Equal(3, scene.data.upgradeLevel[0]);
        Assert.Equal(559, scene.data.currentGold);

        scene.data.currentGold = 10000;
        Click("Tab2");
        Click("Buy13");
        // Level 2 of upgrade 13 costs 430, and level 3 is its maximum. Further purchases on
        // upgrade 13 and on upgrade 14 (already at its maximum of 5) only play errorClip.
        Assert.Equal(9570, scene.data.currentGold);
        Assert.Equal("MAX", TextOf("Upgrade13Price"));
        Click("Buy13");
        Click("Buy14");
        Assert.Equal(new[] { 3, 5 }, scene.data.upgradeLevel.Skip(13));
        Assert.Equal(new[] { "errorClip", "menuChangeClip", "buyClip", "errorClip", "errorClip" }, Effects());
    }

    [Fact]
    public void OwnedHatsShowTheirCardsUnownedOnesStayHidden()
    {
        Load(1, data => { data.getNormalHat[37] = true; data.getNormalHat[74] = true; });
        Assert.Equal("밀짚 모자 3", TextOf("Hat2Title"));
        Assert.Equal("체력 보너스+15%\n빠른 다리 +1\n독침 +1", TextOf("Hat2Explanation"));
        Assert.Equal("체력 보너스+10%\n무작위 3개의 돌연변이", TextOf("Hat37Explanation"));
        Assert.Equal("체력 보너스+15%\n무작위 3개의 돌연변이", TextOf("Hat74Explanation"));
        Assert.Equal("착용", TextOf("Hat2WearText"));

        // Unowned hats show a black image, ??? texts and no wear text, and their wear button does
        // nothing.
        Assert.Equal(Color.black, Object("Hat3Image").GetComponent<Image>().color);
        Assert.Equal(new[] { "???", "???", "" }, new[] { TextOf("Hat3Title"), TextOf("Hat3Explanation"), TextOf("Hat3WearText") });
        Click("Tab1");
        Assert.EndsWith("does not respond", MainScene.Click("Wear3"));

        Assert.Equal("최대 체력 +5% 효율", TextOf("Set0Bonus"));
        Assert.Equal(new[] { "3/3", "1/3" }, new[] { TextOf("Set0Count"), TextOf("Set1Count") });
        Assert.Equal(scene.shop.hatSetActiveColor, Object("Set0Bonus").GetComponent<Text>().color);
        Assert.Equal(scene.shop.hatSetDisabledColor, Object("Set1Bonus").GetComponent<Text>().color);
        // Set 0 complete gives 130 × 1.05, which is 136.5.
        Assert.Equal(136.5f, scene.gameManager.maxHealth, 3);
    }

    [Fact]
    public void SetBonusesAreSummedOverSetsAndRebuiltNotStacked()
    {
        Load(1, data => { data.getNormalHat[30] = data.getNormalHat[31] = data.getNormalHat[32] = true; });
        Assert.Equal(0.15f, scene.shop.upgradePro[0].currentHatSetBonusAmount, 5);
        // Set 0 adds 0.05 and the set completed by hats 30 to 32 adds 0.10. That gives 130 × 1.15,
        // which is 149.5.
        Assert.Equal(149.5f, scene.gameManager.maxHealth, 3);
        scene.shop.IncreaseUpgradeAbilityByHatSetBonus();
        // A repeated call rebuilds the bonus instead of adding to it. Dropping hat 31 leaves only
        // set 0's 0.05, and set 10 shows 2/3.
        Assert.Equal(0.15f, scene.shop.upgradePro[0].currentHatSetBonusAmount, 5);

        scene.data.getNormalHat[31] = false;
        scene.shop.SetHatPossess();
        scene.shop.IncreaseUpgradeAbilityByHatSetBonus();
        Assert.Equal(0.05f, scene.shop.upgradePro[0].currentHatSetBonusAmount, 5);
        Assert.Equal("2/3", TextOf("Set10Count"));
    }

    [Fact]
    public void WearingAHatMovesTheMarkAndAddsItsHealth()
    {
        Load();
        Click("Tab1");
        Click("Wear4");
        Click("Wear0");
        Assert.Equal(new[] { "menuChangeClip", "clickClip", "clickClip" }, Effects());
        Assert.Equal("착용", TextOf("Hat4WearText"));
        Assert.Equal("WearButton", Object("Wear4").GetComponent<Image>().sprite.name);
        Assert.Equal("착용중", TextOf("Hat0WearText"));
        Assert.Equal("EquippedButton", Object("Wear0").GetComponent<Image>().sprite.name);
        Assert.Equal(new[] { "Hat0", "Hat0" }, new[] { scene.shop.playerHatUIImage.sprite.name, scene.shop.playerHatSpriteRenderer.sprite.name });
        Assert.Equal(0, scene.data.wearHatNumber);
        // Hat 0 adds another 5% on top of set 0: 136.5 × 1.05 gives 143.325, shown as 143.
        Assert.Equal(143.325f, scene.gameManager.maxHealth, 3);
        Assert.Equal("최대 체력 143", TextOf("Upgrade0Explanation"));
    }

    [Theory]
    [InlineData(0, 3, "3-74")]
    [InlineData(1, 7, "9-44 45-74")]
    [InlineData(2, 10, "15-44 50-74")]
    [InlineData(7, 10, "72-74")]
    [InlineData(8, 10, "")]
    public void GateLevelLocksItsUpgradesAndHats(int gateLevel, int firstLockedUpgrade, string lockedHats)
    {
        Load(1, data => data.gateLevel = gateLevel);
        // Upgrades from firstLockedUpgrade through 9 are locked, and 10 to 14 never are. For
        // example, gate level 1 locks upgrades 7, 8 and 9.
        Assert.Equal(Enumerable.Range(firstLockedUpgrade, 10 - firstLockedUpgrade), Enumerable.Range(0, 15).Where(i => Shown("Upgrade" + i + "Lock")));
        // Each space-separated "a-b" in lockedHats is an inclusive range of hat numbers, so
        // "72-74" means hats 72, 73 and 74, and "" means none.
        IEnumerable<int> expected = lockedHats.Split(' ', StringSplitOptions.RemoveEmptyEntries)
            .Select(range => range.Split('-').Select(int.Parse).ToArray())
            .SelectMany(ends => Enumerable.Range(ends[0], ends[1] - ends[0] + 1));
        Assert.Equal(expected, Enumerable.Range(0, 75).Where(n => Shown("Hat" + n + "Lock")));
    }
}

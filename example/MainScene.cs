/*
 * Builds the game's main scene in code: each manager gets its own GameObject, their fields are
 * wired to one another, and every text, image, button and lock the scripts touch is created under
 * the panel that holds it. Build writes a starting save straight into DataManager, fills the
 * names, prices and hat data from the tables below, and hooks each button's click to a manager
 * method. No script code runs during Build, because adding a component here does not call Awake or
 * Start; those wait for the engine's first frame. Click then drives the built scene from outside
 * by pressing a named button the way a player would.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The main scene as the editor would hold it, built in code; art and sounds are blank named
/// placeholders. Build makes it, Engine.Load sets it going.
/// </summary>
public class MainScene
{
    /// <summary>
    /// The managers Build creates, kept here so the host can reach them after building.
    /// </summary>
    public DataManager data;
    public SoundManager sound;
    public GameManager gameManager;
    public CardManager cardManager;
    public BoxcardManager boxcardManager;
    public ShopManager shop;
    public TutorialManager tutorial;
    public StartAnimation startAnimation;

    /// <summary>
    /// The four upgrade tables are parallel: index i in each describes upgrade i. Build reads all
    /// fifteen, so each table must keep fifteen entries in the same order.
    /// </summary>
    static readonly string[] upgradeKor = { "최대 체력", "체력 감소 속도", "방어력", "고기 체력", "고기 진화포인트", "시작 거리", "골드 획득량", "스킬 몸 크기", "스킬 지속시간", "스킬 최대치", "점프 스타트", "골드 부스터", "영원의 고기", "추가 스킬", "보너스 생명" };
    static readonly string[] upgradeEng = { "Max Health", "HP Drain", "Defense", "Meat Health", "Meat Evolution", "Head Start", "Gold Gain", "Puff Size", "Puff Time", "Puff Count", "Jump Start", "Gold Booster", "Eternal Meat", "Extra Puff", "Bonus Life" };
    /// <summary>
    /// Becomes each upgrade's increaseStatsAmount; Max Health's step is 10 and Bonus Life's is 0.1.
    /// </summary>
    static readonly float[] upgradeStep = { 10f, 0.02f, 0.5f, 0.05f, 0.05f, 50f, 0.05f, 0.05f, 0.05f, 1f, 50f, 0.5f, 0.5f, 1f, 0.1f };
    /// <summary>
    /// Level caps. The starting save puts Bonus Life at 5, which is its cap here.
    /// </summary>
    static readonly int[] upgradeMaxLevel = { 20, 10, 10, 10, 10, 10, 10, 10, 10, 3, 5, 5, 5, 3, 5 };

    // Korean name, English name, Korean and English explanation, Korean and English price.
    static readonly string[][] items =
    {
        new[] { "광고 제거", "Remove Ads", "광고가 더 이상 나오지 않습니다.", "No more ads.", "₩3,300", "$2.99" },
        new[] { "골드 주머니", "Gold Pouch", "골드 10,000", "10,000 gold", "₩1,200", "$0.99" },
        new[] { "골드 상자", "Gold Chest", "골드 60,000", "60,000 gold", "₩5,900", "$4.99" },
        new[] { "골드 금고", "Gold Vault", "골드 150,000", "150,000 gold", "₩12,000", "$9.99" },
        new[] { "스타터 팩", "Starter Pack", "골드 20,000과 모자 상자\n한 번만 구매 가능", "20,000 gold and a hat box\nOnce only", "₩2,500", "$1.99" },
        new[] { "모자 상자", "Hat Box", "무작위 모자 1개", "One random hat", "₩1,200", "$0.99" },
    };

    /// <summary>
    /// Card names by card number. The hat data picks cards by n % 6, so these tables need exactly
    /// six entries.
    /// </summary>
    static readonly string[] cardKor = { "날카로운 이빨", "두꺼운 피부", "빠른 다리", "독침", "큰 위장", "날개" };
    static readonly string[] cardEng = { "Sharp Teeth", "Thick Skin", "Quick Legs", "Poison Sting", "Big Stomach", "Wings" };

    /// <summary>
    /// Twenty-five set names, one for each three hats. Hat n belongs to set n / 3, so hats 72 to 74
    /// form the Golden set.
    /// </summary>
    static readonly string[] hatSetKor = { "밀짚", "카우보이", "해적", "요리사", "파티", "기사", "마법사", "바이킹", "산타", "경찰", "조종사", "농부", "선원", "왕실", "닌자", "사무라이", "광대", "의사", "광부", "궁정광대", "우주", "로봇", "꽃", "개구리", "황금" };
    static readonly string[] hatSetEng = { "Straw", "Cowboy", "Pirate", "Chef", "Party", "Knight", "Wizard", "Viking", "Santa", "Police", "Pilot", "Farmer", "Sailor", "Royal", "Ninja", "Samurai", "Clown", "Doctor", "Miner", "Jester", "Space", "Robot", "Flower", "Frog", "Golden" };

    // Steps 0 and 7 have a second page.
    static readonly string[][] tutorialKor =
    {
        new[] { "환영합니다!\n살아남아 멀리 가세요.", "준비되면 시작을 누르세요." },
        new[] { "화면을 눌러 움직이세요." },
        new[] { "분신이 함께 싸웁니다." },
        new[] { "버튼을 눌러 몸을 부풀리세요." },
        new[] { "상자에서 모자를 얻었습니다!" },
        new[] { "소모 아이템을 얻었습니다!" },
        new[] { "상점에서 능력을 올리세요." },
        new[] { "실험실에서 돌연변이를 연구하세요.", "모자를 모으면 세트 보너스!" },
        new[] { "게이트를 지나 다음 레벨로!" },
    };
    /// <summary>
    /// Steps share indexes with the nine tutorial buttons made in Build.
    /// </summary>
    static readonly string[][] tutorialEng =
    {
        new[] { "Welcome!\nSurvive and go far.", "Press start when ready." },
        new[] { "Touch the screen to move." },
        new[] { "Your clones fight with you." },
        new[] { "Press the button to puff up." },
        new[] { "You found a hat in the box!" },
        new[] { "You found an item!" },
        new[] { "Upgrade yourself in the shop." },
        new[] { "Research mutations in the lab.", "Collect hat sets for a bonus!" },
        new[] { "Pass the gate to the next level!" },
    };

    /// <summary>
    /// The save it starts from: 3000 gold, gate level 2, hats 0 to 2 (set 0 complete), 4 and 7 owned,
    /// no hat worn, Max Health at level 3, Bonus Life at its max, tutorial not done.
    /// </summary>
    public static MainScene Build(int languageNum)
    {
        // The language is a static field, so it can be set before any object exists and every
        // script sees the same value.
        SaveAndLoad.languageNum = languageNum;
        MainScene scene = new MainScene();

        // Writes the save directly into the fields. DataManager's Awake has not run yet, so
        // DataManager.Instance stays null until the first frame.
        DataManager data = scene.data = Add<DataManager>("DataManager");
        data.gateLevel = 2;
        data.currentGold = 3000;
        data.upgradeLevel[0] = 3;
        // Index 14 is Bonus Life.
        data.upgradeLevel[14] = 5;
        // Hats 0, 1 and 2 complete set 0. Hats 4 and 7 are single hats of sets 1 and 2.
        foreach (int hat in new[] { 0, 1, 2, 4, 7 })
        {
            data.getNormalHat[hat] = true;
        }

        // Nothing here keeps a reference to it; scripts reach it through its static Instance once
        // its Awake has run.
        Add<SaveAndLoad>("SaveAndLoad");

        SoundManager sound = scene.sound = Add<SoundManager>("SoundManager");
        sound.BGMSource = Add<AudioSource>("BGM", sound.gameObject);
        sound.SFXSource = Add<AudioSource>("SFX", sound.gameObject);
        // Each public AudioClip field of SoundManager gets a blank clip named after the field, and
        // each clip array gets two clips. An array field named X therefore holds X0 and X1, so the
        // host can tell played sounds apart by name.
        foreach (FieldInfo clip in typeof(SoundManager).GetFields())
        {
            if (clip.FieldType == typeof(AudioClip))
            {
                clip.SetValue(sound, new AudioClip { name = clip.Name });
            }
            else if (clip.FieldType == typeof(AudioClip[]))
            {
                clip.SetValue(sound, new[] { new AudioClip { name = clip.Name + "0" }, new AudioClip { name = clip.Name + "1" } });
            }
        }

        CardManager cards = scene.cardManager = Add<CardManager>("CardManager");
        // One CardProperty per card, with the Korean name matched by index; every level starts at
        // 0.
        cards.cardProperty = cardEng.Select((eng, i) => new CardManager.CardProperty { korName = cardKor[i], engName = eng }).ToArray();

        BoxcardManager boxcard = scene.boxcardManager = Add<BoxcardManager>("BoxcardManager");
        // The normal boundaries rise by six up to 45, which is where the gold ones start. The gold
        // ones end at 75, the number of hats.
        boxcard.hatValueBoundary = new[] { 3, 9, 15, 21, 27, 33, 39, 45 };
        boxcard.goldHatValueBoundary = new[] { 45, 50, 55, 60, 65, 70, 72, 75 };
        boxcard.consumableItemKorName = new[] { "부스터", "방패", "자석" };
        boxcard.consumableItemEngName = new[] { "Booster", "Shield", "Magnet" };

        ShopManager shop = scene.shop = Add<ShopManager>("ShopManager");
        shop.cardManager = cards;
        shop.shopTitleText = Add<Text>("ShopTitle");
        // Tab i passes i to ClickShopTap, and the panels are stored in the same order.
        shop.shopPanel = new[] { Make("UpgradePanel"), Make("HatPanel"), Make("SupplyPanel") };
        for (int i = 0; i < 3; i++)
        {
            // Copied into a fresh local so that each lambda keeps its own number. Capturing i
            // itself would give every tab the loop's final value, 3.
            int tab = i;
            AddButton("Tab" + i, null, () => shop.ClickShopTap(tab));
        }
        // Upgrades 0 to 9 go on the upgrade panel, with base price 100 and price ratio 1. Upgrades
        // 10 to 14 go on the supply panel, with base price 300 and ratio 0.5.
        for (int i = 0; i < 15; i++)
        {
            // Copied for the same reason as tab: each Buy i must call PurchaseUpgrade with its own
            // index.
            int num = i;
            GameObject panel = shop.shopPanel[i < 10 ? 0 : 2];
            shop.upgradePro[i] = new ShopManager.UpgradeProperty { korName = upgradeKor[i], engName = upgradeEng[i], increaseStatsAmount = upgradeStep[i], basicPrice = i < 10 ? 100 : 300, increasePrice = 100, increasePriceRatio = i < 10 ? 1f : 0.5f, maxLevel = upgradeMaxLevel[i] };
            // Each upgrade's lock image starts hidden.
            shop.upgradeList[i] = new ShopManager.UpgradeList { titleText = Add<Text>("Upgrade" + i + "Title", panel), explanationText = Add<Text>("Upgrade" + i + "Explanation", panel), currentPriceText = Add<Text>("Upgrade" + i + "Price", panel), unlockImage = Make("Upgrade" + i + "Lock", panel, false) };
            AddButton("Buy" + i, panel, () => shop.PurchaseUpgrade(num));
        }
        for (int i = 0; i < 6; i++)
        {
            string[] item = items[i];
            shop.iapPro[i] = new ShopManager.IapProperty { korName = item[0], engName = item[1], korExplanation = item[2], engExplanation = item[3], korPrice = item[4], engPrice = item[5] };
            shop.iapList[i] = new ShopManager.IapList { titleText = Add<Text>("Item" + i + "Title", shop.shopPanel[2]), explanationText = Add<Text>("Item" + i + "Explanation", shop.shopPanel[2]), currentPriceText = Add<Text>("Item" + i + "Price", shop.shopPanel[2]) };
        }

        // Seventy-five hats, three per set. Hat n is number n % 3 + 1 of set n / 3, so hat 7 is
        // Pirate Hat 2.
        shop.hatSprite = new Sprite[75];
        for (int n = 0; n < 75; n++)
        {
            shop.hatSprite[n] = new Sprite { name = "Hat" + n };
            // The third hat of each set lists two cards and the others list one, picked by n % 6:
            // hat 5 gives cards 5 and 0, and hat 7 gives card 1. hpEfficient is 0.05, 0.10 or 0.15
            // by the hat's place in its set.
            shop.normalHatPro[n] = new ShopManager.HatProperty { korName = hatSetKor[n / 3] + " 모자 " + (n % 3 + 1), engName = hatSetEng[n / 3] + " Hat " + (n % 3 + 1), hatSprite = shop.hatSprite[n], cardAbilityNum = n % 3 == 2 ? new[] { n % 6, (n + 1) % 6 } : new[] { n % 6 }, hpEfficient = 0.05f * (1 + n % 3) };
        }
        GameObject hatPanel = shop.shopPanel[1];
        for (int i = 0; i < 25; i++)
        {
            // Sets 0 to 9 each raise their own upgrade by 5%, sets 10 to 19 the same ones again by 10%.
            shop.normalHatSetInfo[i] = new ShopManager.HatSetInfo { hatSetBonusNum = i % 10, hatSetBonusAmount = 0.05f * (1 + i / 10), hatNum = new[] { 3 * i, 3 * i + 1, 3 * i + 2 } };
            ShopManager.HatSetList set = shop.normalHatList[i] = new ShopManager.HatSetList { setBonusLeftText = Add<Text>("Set" + i + "Bonus", hatPanel), setBonusRightText = Add<Text>("Set" + i + "Count", hatPanel) };
            for (int j = 0; j < 3; j++)
            {
                // n is the overall hat number, and it names every UI object of that hat.
                int n = 3 * i + j;
                set.hatImage[j] = Add<Image>("Hat" + n + "Image", hatPanel);
                set.titleText[j] = Add<Text>("Hat" + n + "Title", hatPanel);
                set.explanationText[j] = Add<Text>("Hat" + n + "Explanation", hatPanel);
                set.equippedText[j] = Add<Text>("Hat" + n + "WearText", hatPanel);
                set.equippedButton[j] = Add<Button>("Wear" + n, hatPanel);
                // The wear button also carries an Image, so GetComponent<Image> on that object
                // finds one.
                set.equippedButton[j].gameObject.AddComponent<Image>();
                // Each hat's lock image starts hidden.
                set.unlockImage[j] = Make("Hat" + n + "Lock", hatPanel, false);
            }
        }
        shop.wearButtonStateSprite = new[] { new Sprite { name = "WearButton" }, new Sprite { name = "EquippedButton" } };
        shop.hatSetDisabledColor = new Color(0.5f, 0.5f, 0.5f);
        shop.hatSetActiveColor = new Color(1f, 0.8f, 0f);
        shop.playerHatUIImage = Add<Image>("PlayerHatUI");
        // The player starts hidden, 12 units left of the origin. Its hat renderer is a child, so
        // the renderer cannot be found by name until the player is shown.
        GameObject player = Make("Player", null, false);
        player.transform.position = new Vector3(-12f, 0f, 0f);
        shop.playerHatSpriteRenderer = Add<SpriteRenderer>("PlayerHat", player);

        StartAnimation start = scene.startAnimation = Add<StartAnimation>("StartAnimation");
        start.player = player;
        // The three bars start hidden, so one open-close call on the EasyTween stub shows each of
        // them.
        start.jailTween = Add<EasyTween>("Jail", null, false);
        start.healthTween = Add<EasyTween>("HealthBar", null, false);
        start.puffTween = Add<EasyTween>("PuffBar", null, false);
        start.bgMove = Add<BGMove>("Background");
        // Scrolls two units a second of scaled time once scrolling starts.
        start.bgMove.speed = 2f;
        // This button calls StartAnimation's method, so it has to be made after start exists.
        AddButton("TapToStart", null, start.ActivateGameStart);

        // Made after DataManager and ShopManager. The engine wakes objects in the order they were
        // made, and GameManager's Awake reads DataManager.Instance, which DataManager's Awake
        // sets.
        GameManager game = scene.gameManager = shop.gameManager = start.gameManager = Add<GameManager>("GameManager");
        game.shopManager = shop;
        game.cardManager = cards;
        game.basicMaxHealth = 100f;
        game.basicDefensePoint = 1f;
        // The health and puff texts are children of their bars, so they stay hidden until the bars
        // open.
        game.healthText = Add<Text>("HealthText", start.healthTween.gameObject);
        game.puffNumberText = Add<Text>("PuffNumberText", start.puffTween.gameObject);
        game.goldText = Add<Text>("GoldText");

        // Only wired up; nothing in the scene keeps a reference to it.
        LockManager locks = Add<LockManager>("LockManager");
        locks.boxcardManager = boxcard;
        locks.shopManager = shop;

        Translate translate = Add<Translate>("Translate");
        // DeclaredOnly, together with Instance and Public, limits this to Translate's own public
        // fields. Each field gets a new root Text named after it, so every such field must be of
        // type Text or SetValue throws.
        foreach (FieldInfo label in typeof(Translate).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
        {
            label.SetValue(translate, Add<Text>(label.Name));
        }

        TutorialManager tutorial = scene.tutorial = Add<TutorialManager>("TutorialManager");
        tutorial.shopManager = shop;
        tutorial.boxcardManager = boxcard;
        // Order matters: entry i becomes the click of Tutorial i, so steps 4 and 5 are the two
        // box-card clicks.
        UnityAction[] stepButtons = { tutorial.TutorialButton_0, tutorial.TutorialButton_1, tutorial.TutorialButton_2, tutorial.TutorialButton_3, tutorial.Tutorial_4_Boxcard0_ButtonClick, tutorial.Tutorial_5_Boxcard1_ButtonClick, tutorial.TutorialButton_6, tutorial.TutorialButton_7, tutorial.TutorialButton_8 };
        tutorial.tutorialList = new TutorialManager.TutorialList[9];
        for (int i = 0; i < 9; i++)
        {
            // Each step is a hidden button that runs its stepButtons entry. Its text is a child,
            // so the text is shown only with the step.
            GameObject step = AddButton("Tutorial" + i, null, stepButtons[i], false).gameObject;
            // The English pages are copied into a new array, so changing them leaves the static
            // table alone; the Korean pages are the table's own arrays.
            tutorial.tutorialList[i] = new TutorialManager.TutorialList { tutorialGB = step, explanationText = Add<Text>("Tutorial" + i + "Text", step), korExplanation = tutorialKor[i], engExplanation = (string[])tutorialEng[i].Clone() };
        }
        // The tutorial's start button starts hidden.
        tutorial.tutorialStartButton = AddButton("TutorialStart", null, tutorial.TutorialStartButton_0, false).gameObject;
        tutorial.spawnPos = Make("BoxSpawn").transform;
        // The box spawn point sits 3 units right of the origin.
        tutorial.spawnPos.position = new Vector3(3f, 0f, 0f);
        // A prefab: an asset, not an object of the scene.
        tutorial.box = new GameObject("Box");
        // Taking it out of Engine.objects means the engine never wakes, updates or lists it.
        // Copies made by Instantiate create new GameObjects, so they do join the scene.
        Engine.objects.Remove(tutorial.box);
        // These texts sit inside tutorial steps 4 and 5, so they are shown only with those steps.
        tutorial.boxcard0Text = Add<Text>("Boxcard0Text", tutorial.tutorialList[4].tutorialGB);
        tutorial.boxcard1Text = Add<Text>("Boxcard1Text", tutorial.tutorialList[5].tutorialGB);

        // The main-menu tween starts hidden and is handed to ActivateOnEnable.
        Add<ActivateOnEnable>("ActivateOnEnable").EasyTweenStart = Add<EasyTween>("MainMenu", null, false);
        return scene;
    }

    /// <summary>
    /// Clicks a button as a touch would: only a shown, interactable and enabled one. Returns why not,
    /// or null once clicked.
    /// </summary>
    public static string Click(string name)
    {
        // Find sees only objects that are shown all the way up their parents, so a button under a
        // hidden panel counts as missing here.
        GameObject target = GameObject.Find(name);
        if (target == null)
        {
            // Tells the two failures apart: an object with this name exists but is hidden
            // somewhere up its chain, or no live object has the name at all. Destroyed objects are
            // false, so they do not count.
            return Engine.objects.Any(o => o && o.name == name) ? name + " is not shown" : "no " + name + " in the scene";
        }
        // GetComponent gives the first Button on the object, or null when it has none.
        Button button = target.GetComponent<Button>();
        if (button == null)
        {
            return name + " is not a button";
        }
        // A button that is not interactable and a disabled Button component each refuse the click.
        if (!button.interactable || !button.enabled)
        {
            return name + " does not respond";
        }
        // Listeners run at once, in the order they were added. Any coroutine or Invoke they start
        // continues on later frames.
        button.onClick.Invoke();
        return null;
    }

    /// <summary>
    /// Every helper goes through here. A new GameObject joins Engine.objects as it is created, so
    /// it is part of the scene at once.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject gameObject = new GameObject(name);
        // A null parent puts the object at the root, where only its own active flag decides
        // whether it is shown.
        gameObject.transform.parent = parent?.transform;
        gameObject.SetActive(active);
        return gameObject;
    }

    /// <summary>
    /// T becomes the object's second component, after the Transform; the returned component is the
    /// only handle kept.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
    {
        return Make(name, parent, active).AddComponent<T>();
    }

    /// <summary>
    /// Each call makes a new object, so calling it twice with the same name gives two separate
    /// buttons.
    /// </summary>
    static Button AddButton(string name, GameObject parent, UnityAction onClick, bool active = true)
    {
        Button button = Add<Button>(name, parent, active);
        button.onClick.AddListener(onClick);
        return button;
    }
}

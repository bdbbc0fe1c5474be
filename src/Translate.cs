/*
 * Sets the static UI labels to one of two languages, once, in Start. SaveAndLoad.languageNum
 * decides: 1 selects the Korean strings, and every other value selects the simplified Chinese
 * strings. No text is changed after Start, so a later language change shows only when this
 * component starts again.
 */
using UnityEngine;
using UnityEngine.UI;

public class Translate : MonoBehaviour
{
    /// <summary>
    /// All nineteen Text fields must be assigned. If one is missing, Start throws at that
    /// assignment and every label after it keeps its previous text.
    /// </summary>
    public Text tapToStartText;
    public Text settingTitleText;
    public Text giveUpText;
    public Text resumeText;
    public Text resultTitleText;
    public Text bestRecordText;
    public Text equippmentUnlockText;
    public Text distanceText;
    public Text nextLevelText;
    public Text goldText;
    public Text labText;
    public Text rankText;
    public Text foundBoxText;
    public Text foundBoxExplanationText;
    public Text yesText;
    public Text noText;
    public Text quitGameText;
    public Text yesQuit;
    public Text noQuit;

    // Start is called before the first frame update
    void Start()
    {
        // Only the value 1 is tested. Any other value, including 0 or one added later, falls to
        // the Chinese branch.
        if (SaveAndLoad.languageNum == 1)
        {
            tapToStartText.text = "- 탭을 눌러 시작 -";
            settingTitleText.text = "설정";
            giveUpText.text = "포기";
            resumeText.text = "재개";
            resultTitleText.text = "결과";
            bestRecordText.text = "최고 점수!";
            equippmentUnlockText.text = "새로운 아이템 개방!";
            distanceText.text = "이동거리";
            nextLevelText.text = "다음 레벨";
            goldText.text = "골드";
            labText.text = "실험실";
            rankText.text = "랭킹";
            foundBoxText.text = "박스 발견";
            foundBoxExplanationText.text = "광고를 보고 무작위 아이템을 가져가세요!";
            yesText.text = "보기";
            noText.text = "아니오";
            quitGameText.text = "게임을 종료하시겠습니까?";
            yesQuit.text = "네";
            noQuit.text = "아니오";
        }
        else
        {
            tapToStartText.text = "-点击开始-";
            settingTitleText.text = "设置";
            giveUpText.text = "放弃";
            resumeText.text = "返回";
            resultTitleText.text = "总结";
            bestRecordText.text = "最高纪录!";
            equippmentUnlockText.text = "解锁装备!";
            distanceText.text = "距离";
            nextLevelText.text = "下一关";
            goldText.text = "金币";
            labText.text = "实验室";
            rankText.text = "排行榜";
            foundBoxText.text = "找到盒子";
            foundBoxExplanationText.text = "观看广告获取随机奖励!";
            yesText.text = "看";
            noText.text = "不看";
            quitGameText.text = "确定要退出游戏吗?";
            yesQuit.text = "是";
            noQuit.text = "否";
        }
    }
}

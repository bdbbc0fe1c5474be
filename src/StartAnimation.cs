/*
 * Starts a run. ActivateGameStart enables the player, resets health and puff counters on
 * gameManager, and starts background scrolling, three HUD tweens and a player-move coroutine. One
 * second later it calls ActivateStartTrigger on the object named GameManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StartAnimation : MonoBehaviour
{
    //gameStart
    public EasyTween jailTween;
    public EasyTween healthTween;
    public EasyTween puffTween;

    public BGMove bgMove;
    public GameObject player;
    public GameManager gameManager;


    public void ActivateGameStart()
    {
     

        //setting from main
        player.SetActive(true);
        // Runs before health and puffs are copied from their maximums, so those copies see any
        // change it makes to them.
        gameManager.ApplyHatCardAbility();       
        gameManager.currentHealth = gameManager.maxHealth;
        gameManager.SetHealthText();

        gameManager.currentPuffChargeTime = 0f;
        gameManager.currentPuffNumber = gameManager.maxPuffNumber;
        gameManager.SetPuffNumberText();

       
        StartCoroutine(PlayerPostionSetting());
       
        bgMove.StartScrollingBG();

        //ingame animation
        jailTween.OpenCloseObjectAnimation();
        healthTween.OpenCloseObjectAnimation();
        puffTween.OpenCloseObjectAnimation();

        Invoke("ActivateStartTrigger", 1f);
    }


    IEnumerator PlayerPostionSetting()
    {
        Vector3 startPos = player.transform.position;
        Vector3 destPos = new Vector3(-5f, 0f, 0f);
        float lerpVal = 0;

        // lerpVal grows by 0.75 per second and the loop ends once it passes 0.75. After about one
        // second, the player rests roughly three quarters of the way from its start toward (-5, 0,
        // 0).
        while(lerpVal <= 0.75f)
        {
            lerpVal += Time.deltaTime * 0.75f;
            player.transform.position = Vector3.Lerp(startPos, destPos, lerpVal);
            yield return null;
        }
    }

    void ActivateStartTrigger()
    {
        GameObject.Find("GameManager").GetComponent<GameManager>().ActivateStartTrigger();
    }
}

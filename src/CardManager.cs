/*
 * Holds each card's Korean and English names and its level, which hats raise.
 */
using UnityEngine;

public class CardManager : MonoBehaviour
{
    [System.Serializable]
    public class CardProperty
    {
        public string korName;
        public string engName;
        public int level; //이번 게임에서 가진 카드 레벨
    }

    public CardProperty[] cardProperty;
}

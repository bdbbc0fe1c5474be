using UnityEngine;

public class BoxcardManager : MonoBehaviour
{
    /// <summary>
    /// Hat numbers where each gate level's normal and gold hats begin; LockManager reads them.
    /// </summary>
    public int[] hatValueBoundary = new int[8];
    public int[] goldHatValueBoundary = new int[8];

    public string[] consumableItemKorName;
    public string[] consumableItemEngName;
}

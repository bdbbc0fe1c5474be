/*
 * Marks shop items as unlocked once, at Start, by switching on DataManager.Instance.gateLevel.
 * Gate levels 0 and 1 also turn on unlock images of upgrade entries. Levels 0 to 7 turn on the
 * unlock image of each hat slot whose hatNum lies in a half-open range taken from boxcardManager's
 * boundary arrays. Images are only ever activated here, never hidden, so whatever was active
 * before stays active. Level 8, and any level outside 0 to 8, changes nothing.
 */
using UnityEngine;

public class LockManager : MonoBehaviour
{    
    /// <summary>
    /// Supplies hatValueBoundary and goldHatValueBoundary. Each needs at least eight entries, since
    /// index 7 is the upper bound of every range below.
    /// </summary>
    public BoxcardManager boxcardManager;
    /// <summary>
    /// Supplies upgradeList, which needs at least ten entries, and normalHatList with its parallel
    /// normalHatSetInfo, which must be at least as long as normalHatList.
    /// </summary>
    public ShopManager shopManager;



    private void Start()
    {
        // Runs once, so a gateLevel reached later in the same scene is not applied by this
        // component.
        InitLockItem();
    }
    
    void InitLockItem()
    {
     
        // The cases do not build on each other: each tests only its own ranges, and there is no
        // default.
        switch (DataManager.Instance.gateLevel)
        {
            case 0:

               
                

                // Level 0 turns on upgrade images 3 through 9 and leaves 0 to 2 as they were.
                for (int i = 3; i < 10; i++)                
                    shopManager.upgradeList[i].unlockImage.SetActive(true);                
                      

                // Loops over normalHatList's length but reads normalHatSetInfo with the same
                // index, so the two arrays are treated as parallel.
                for (int i = 0; i < shopManager.normalHatList.Length; i++)
                {
                    // Each hat entry has three slots, so hatNum and unlockImage must each hold at
                    // least three elements.
                    for (int j = 0; j < 3; j++)
                    {
                        // Level 0 tests a single range, from hatValueBoundary[0] inclusive to
                        // goldHatValueBoundary[7] exclusive. A hatNum equal to the upper bound
                        // stays locked.
                        if (shopManager.normalHatSetInfo[i].hatNum[j] >= boxcardManager.hatValueBoundary[0]
                            && shopManager.normalHatSetInfo[i].hatNum[j] < boxcardManager.goldHatValueBoundary[7])
                            shopManager.normalHatList[i].unlockImage[j].SetActive(true);
                    }
                }
               
                break;

            case 1:
                
                // Level 1 turns on only upgrade images 7 to 9. From level 2 on, no upgrade image
                // is touched.
                for (int i = 7; i < 10; i++)
                    shopManager.upgradeList[i].unlockImage.SetActive(true);               

                // From level 1 on, two ranges are tested per slot, and either one turns the image
                // on. The normal range starts at hatValueBoundary[gateLevel] and the gold range at
                // goldHatValueBoundary[gateLevel - 1]; both end just before index 7 of their
                // array.
                for (int i = 0; i < shopManager.normalHatList.Length; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        // before gold
                        if (shopManager.normalHatSetInfo[i].hatNum[j] >= boxcardManager.hatValueBoundary[1]
                             && shopManager.normalHatSetInfo[i].hatNum[j] < boxcardManager.hatValueBoundary[7])
                            shopManager.normalHatList[i].unlockImage[j].SetActive(true);

                        // after gold
                        if (shopManager.normalHatSetInfo[i].hatNum[j] >= boxcardManager.goldHatValueBoundary[0]
                              && shopManager.normalHatSetInfo[i].hatNum[j] < boxcardManager.goldHatValueBoundary[7])
                            shopManager.normalHatList[i].unlockImage[j].SetActive(true);
                    }
                }
                
                break;

            // Same pattern as level 1, shifted by one: hatValueBoundary[2] up to [7], and
            // goldHatValueBoundary[1] up to [7].
            case 2:
              

                for (int i = 0; i < shopManager.normalHatList.Length; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        // before gold
                        if (shopManager.normalHatSetInfo[i].hatNum[j] >= boxcardManager.hatValueBoundary[2]
                             && shopManager.normalHatSetInfo[i].hatNum[j] < boxcardManager.hatValueBoundary[7])
                            shopManager.normalHatList[i].unlockImage[j].SetActive(true);

                        // after gold
                        if (shopManager.normalHatSetInfo[i].hatNum[j] >= boxcardManager.goldHatValueBoundary[1]
                             && shopManager.normalHatSetInfo[i].hatNum[j] < boxcardManager.goldHatValueBoundary[7])
                            shopManager.normalHatList[i].unlockImage[j].SetActive(true);
                    }
                }
                break;

            // Worked case for level 3: a slot unlocks if hatValueBoundary[3] <= hatNum <
            // hatValueBoundary[7], or if goldHatValueBoundary[2] <= hatNum <
            // goldHatValueBoundary[7].
            case 3:
               

                for (int i = 0; i < shopManager.normalHatList.Length; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        //before gold
                        if (shopManager.normalHatSetInfo[i].hatNum[j] >= boxcardManager.hatValueBoundary[3]
                            && shopManager.normalHatSetInfo[i].hatNum[j] < boxcardManager.hatValueBoundary[7])
                            shopManager.normalHatList[i].unlockImage[j].SetActive(true);

                        //after gold
                        if (shopManager.normalHatSetInfo[i].hatNum[j] >= boxcardManager.goldHatValueBoundary[2]
                            && shopManager.normalHatSetInfo[i].hatNum[j] < boxcardManager.goldHatValueBoundary[7])
                            shopManager.normalHatList[i].unlockImage[j].SetActive(true);
                    }
                }

                break;

            // Level 4 starts the normal range at hatValueBoundary[4] and the gold range at
            // goldHatValueBoundary[3].
            case 4:
               

                for (int i = 0; i < shopManager.normalHatList.Length; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        //before gold
                        if (shopManager.normalHatSetInfo[i].hatNum[j] >= boxcardManager.hatValueBoundary[4]
                            && shopManager.normalHatSetInfo[i].hatNum[j] < boxcardManager.hatValueBoundary[7])
                            shopManager.normalHatList[i].unlockImage[j].SetActive(true);

                        //after gold
                        if (shopManager.normalHatSetInfo[i].hatNum[j] >= boxcardManager.goldHatValueBoundary[3]
                            && shopManager.normalHatSetInfo[i].hatNum[j] < boxcardManager.goldHatValueBoundary[7])
                            shopManager.normalHatList[i].unlockImage[j].SetActive(true);
                    }
                }

                break;

            // Level 5 uses hatValueBoundary[5] and goldHatValueBoundary[4] as lower bounds.
            case 5:
               

                for (int i = 0; i < shopManager.normalHatList.Length; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        //before gold
                        if (shopManager.normalHatSetInfo[i].hatNum[j] >= boxcardManager.hatValueBoundary[5]
                            && shopManager.normalHatSetInfo[i].hatNum[j] < boxcardManager.hatValueBoundary[7])
                            shopManager.normalHatList[i].unlockImage[j].SetActive(true);

                        //after gold
                        if (shopManager.normalHatSetInfo[i].hatNum[j] >= boxcardManager.goldHatValueBoundary[4]
                            && shopManager.normalHatSetInfo[i].hatNum[j] < boxcardManager.goldHatValueBoundary[7])
                            shopManager.normalHatList[i].unlockImage[j].SetActive(true);
                    }
                }

                break;

            // Level 6 is the last level with a normal range, which here is only
            // hatValueBoundary[6] up to but excluding hatValueBoundary[7].
            case 6:
         

                for (int i = 0; i < shopManager.normalHatList.Length; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        // before gold
                        if (shopManager.normalHatSetInfo[i].hatNum[j] >= boxcardManager.hatValueBoundary[6]
                            && shopManager.normalHatSetInfo[i].hatNum[j] < boxcardManager.hatValueBoundary[7])
                            shopManager.normalHatList[i].unlockImage[j].SetActive(true);

                        // after gold
                        if (shopManager.normalHatSetInfo[i].hatNum[j] >= boxcardManager.goldHatValueBoundary[5]
                            && shopManager.normalHatSetInfo[i].hatNum[j] < boxcardManager.goldHatValueBoundary[7])
                            shopManager.normalHatList[i].unlockImage[j].SetActive(true);
                    }
                }

                break;

            // Level 7 tests only the gold range starting at goldHatValueBoundary[6], so no
            // normal-range hat is unlocked.
            case 7:

                for (int i = 0; i < shopManager.normalHatList.Length; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {                       

                        // after gold
                        if (shopManager.normalHatSetInfo[i].hatNum[j] >= boxcardManager.goldHatValueBoundary[6]
                            && shopManager.normalHatSetInfo[i].hatNum[j] < boxcardManager.goldHatValueBoundary[7])
                            shopManager.normalHatList[i].unlockImage[j].SetActive(true);
                    }
                }

                break;

            // Level 8 activates nothing. Values with no case, such as negatives or 9, skip the
            // switch entirely.
            case 8:
          
                break;
        }
    }

}

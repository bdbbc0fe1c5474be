/*
 * Waits until the end of the first frame after Start, then runs EasyTweenStart's open/close
 * animation once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ActivateOnEnable : MonoBehaviour {

    public EasyTween EasyTweenStart;

    IEnumerator Start()
    {
        yield return new WaitForEndOfFrame();
        EasyTweenStart.OpenCloseObjectAnimation();
     
    }
	
}

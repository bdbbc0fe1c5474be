// Stand-in for the EasyTween asset: no animation, the tween only opens (shows) or closes (hides) its object.
using UnityEngine;

public class EasyTween : MonoBehaviour
{
    public void OpenCloseObjectAnimation()
    {
        gameObject.SetActive(!gameObject.activeSelf);
    }
}

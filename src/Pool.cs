/*
 * Holds a fixed array of inactive copies of one prefab. CreatePool must run first, and calling it
 * again replaces the array. GetObject activates and returns the first inactive copy, or returns
 * null when every copy is active.
 */
using UnityEngine;

public class Pool : MonoBehaviour
{

    GameObject[] ObjectPool;
    GameObject ObjectToPool;	


    public void CreatePool(GameObject ObjectToPool, int numberOfObjects)
    {

        ObjectPool = new GameObject[numberOfObjects];
        this.ObjectToPool = ObjectToPool;

 
        for (int i = 0; i < ObjectPool.Length; i++) {
            ObjectPool[i] = Instantiate(ObjectToPool) as GameObject;
            ObjectPool[i].SetActive(false);
        }

    }

    public GameObject GetObject()
    {

        for (int i = 0; i < ObjectPool.Length; i++)
        {

            // A destroyed slot reads as false. It is refilled with an inactive copy but not
            // returned, and the scan moves on.
            if (ObjectPool[i]) {
                if (ObjectPool[i].activeSelf == false)
                {
                    ObjectPool[i].SetActive(true);
                    return ObjectPool[i];
                }

            } else
            {
                ObjectPool[i] = Instantiate(ObjectToPool) as GameObject;
                ObjectPool[i].SetActive(false);
            }

	    }
	    return null;

    }



}

/*
 * An empty MonoBehaviour; attaching it adds no fields or behavior.
 */
using UnityEngine;

public class ReferencedFrom : MonoBehaviour
{
}

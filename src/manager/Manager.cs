/*
 * An empty MonoBehaviour base class that every manager here derives from.
 */
using UnityEngine;

namespace manager
{
    public class Manager : MonoBehaviour
    {
    }
}

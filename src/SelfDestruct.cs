/*
 * Destroys its object timeTillDestruction seconds after Start, three by default.
 */
using UnityEngine;

public class SelfDestruct : MonoBehaviour
{
    [SerializeField] float timeTillDestruction = 3f;

    void Start()
    {
        Destroy(gameObject, timeTillDestruction);
    }
}

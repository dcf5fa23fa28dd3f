/*
 * Destroys whatever object leaves this trigger volume.
 */
using UnityEngine;

public class CubeMissed : MonoBehaviour {
    void OnTriggerExit(Collider other)
    {
        Destroy(other.gameObject);
    }
}

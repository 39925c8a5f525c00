/*
 * Wakes this object's Rigidbody every frame so the physics engine keeps simulating it.
 */
using UnityEngine;

public class RigidBodyWakeScript : MonoBehaviour {
    void Update()
    {
        gameObject.GetComponent<Rigidbody>().WakeUp();
    }
}

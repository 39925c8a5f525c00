/*
 * Each time this object is enabled, switches the Cannon on the same object on and off on a
 * schedule. After startDelay it toggles the trigger once per entry in triggerTime, waiting that
 * many seconds first, and it ends with the trigger on. Disabling stops both the schedule and the
 * cannon.
 */
using UnityEngine;
using System.Collections;

public class TimeTriggerController : MonoBehaviour {
    public float[] triggerTime;
    public float startDelay;
    Cannon cannon;
    public bool startTriggerOn = true;

    void OnEnable() {
        print("Starting");
        cannon = GetComponent<Cannon>();
        StartCoroutine(triggerController());
    }

    IEnumerator triggerController() {
        if (startTriggerOn) {
            if (!cannon.isTriggerOn) {
                cannon.triggerOn();
            }
        }
        else {
            cannon.triggerOff();
        }
        yield return new WaitForSeconds(startDelay);
        for (int i = 0; i < triggerTime.Length; i++) {
            yield return new WaitForSeconds(triggerTime[i]);
            if (cannon.isTriggerOn) {
                cannon.triggerOff();
            }
            else {
                cannon.triggerOn();
            }
        }
        // leave the trigger on
        if (!cannon.isTriggerOn) {
            cannon.triggerOn();
        }
    }
    void OnDisable() {
        cannon.triggerOff();
        StopAllCoroutines();
    }
}

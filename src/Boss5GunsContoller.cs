/*
 * Handles the JoinParts, CombinePhase1 and Retreat messages that Boss5Script broadcasts during its
 * merge: joining forwards CombinePhase1 to both guns and wakes the rigidbody, CombinePhase1 folds
 * the fins, and retreating disables the collider.
 */
using UnityEngine;
using System.Collections;

public class Boss5GunsContoller : MonoBehaviour {
 
    public GameObject leftGun, leftGunFin, rightGun, rightGunFin;





    void CombinePhase1()
    {
        StartCoroutine(closeFins());
    }

    IEnumerator closeFins()
    {
        // The fins start turning 1.2 s after the message and reach -100° and 100° on z over 3 s
        // through iTween.
        yield return new WaitForSeconds(1.2f);
        iTween.RotateTo(leftGunFin, new Vector3(0, 0, -100), 3f);
        iTween.RotateTo(rightGunFin, new Vector3(0, 0, 100), 3f);
    }

    void CombinePhase2()
    {
    }


    void JoinParts()
    {
        leftGun.SendMessage("CombinePhase1");
        rightGun.SendMessage("CombinePhase1");
        rigidbody.WakeUp();
    }


    void Retreat()
    {
        collider.enabled = false;
    }

}

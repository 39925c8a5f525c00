/*
 * Five seconds after Start, splits this object apart. Each child moves up to this object's parent,
 * gets its collider enabled and a looping RandomMovement with "Source" as its source, and its
 * cannon is switched to a spiral pattern. Then this object is destroyed.
 */
using UnityEngine;
using System.Collections;

public class DeformerScript : MonoBehaviour {

    void Start()
    {
        StartCoroutine (deformAfterDelay ());
    }

    IEnumerator deformAfterDelay ()
    {
        yield return new WaitForSeconds (5);
        Deform ();
    }

    public void Deform()
    {
        int numChildren = transform.GetChildCount ();

        for (int i = 0; i < numChildren; i++) 
        {
            // Always takes index 0, because moving a child to another parent takes it out of this
            // transform and the next child moves into slot 0. numChildren is read before the loop
            // for the same reason.
            GameObject obj = transform.GetChild (0).gameObject;
            obj.collider.enabled = true;
            obj.transform.parent = gameObject.transform.parent;
            RandomMovement script = obj.AddComponent<RandomMovement>();
            script.delay = 0;
            script.time = 1;
            script.source = GameObject.Find ("Source");
            script.i = i;
            script.loop = true;

            obj.transform.GetChild (0).GetComponent<Cannon> ().mBulletPattern = Constant.Bullet_Pattern.SPIRAL;
        }
        Destroy (gameObject);
    }
}

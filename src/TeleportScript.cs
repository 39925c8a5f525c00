/*
 * Moves the object through the child transforms of source in order: it fades out, jumps to the
 * next child's position and fades back in, waiting delay seconds between stops. Each step starts a
 * fresh coroutine through Move. The first stop waits only one fixed update, and after the last
 * child the sequence restarts from 0 only when loop is set.
 */
using UnityEngine;
using System.Collections;

public class TeleportScript : MonoBehaviour {

    public GameObject source;
    public float delay = 1;
    public int i;
    public bool loop;
    FadeInScript fade;

    // Use this for initialization
    void Start() {

        fade = gameObject.GetComponent<FadeInScript>();
        if (fade == null) {
            fade = gameObject.AddComponent<FadeInScript>();
        }
        fade.fadeSpeed = 1;
        // fade out and fade in the object

        Move();
    }

    public void Move() {
        StartCoroutine(MoveToNextPoint());
    }

    IEnumerator MoveToNextPoint() {

        if (i < source.transform.childCount) {

            if (i != 0) {
                yield return new WaitForSeconds(delay);
            }
            else {
                yield return new WaitForFixedUpdate();
            }
            fade.FadeOut();
            while (fade.isFading) {
                yield return null;
            }
            gameObject.transform.position = source.transform.GetChild(i).position;
            fade.FadeIn();
            i++;
            Move();
        }
        else if (loop) {
            yield return new WaitForSeconds(delay);
            i = 0;
            Move();
        }

    }
}

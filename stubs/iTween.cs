// Stand-in for iTween: each tween is a component on its target that moves, turns, scales or
// shakes it over time, then sends the "oncomplete" message to it. A new tween of the same kind
// replaces the one running, and Stop ends them all.
using System.Collections;
using UnityEngine;

/// <summary>
/// Moves, turns, scales or shakes its target by linear interpolation, one component per tween, and
/// sends oncomplete when done.
/// </summary>
public class iTween : MonoBehaviour
{
    public enum EaseType { linear }

    enum Kind { Move, Rotate, Scale, Shake }

    Kind kind;
    Vector3 from, to;
    float duration, elapsed;
    string oncomplete;
    bool stopped;

    public static void MoveTo(GameObject target, Hashtable args)
    {
        // Only the position, time and oncomplete keys are read, so keys such as easetype or delay
        // have no effect, unlike iTween, whose default ease is easeOutExpo rather than linear.
        iTween tween = Add(target, Kind.Move, (Vector3)args["position"], args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f);
        tween.oncomplete = args["oncomplete"] as string;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time) { Add(target, Kind.Move, position, time); }
    public static void RotateTo(GameObject target, Vector3 rotation, float time) { Add(target, Kind.Rotate, rotation, time); }
    public static void ScaleTo(GameObject target, Vector3 scale, float time) { Add(target, Kind.Scale, scale, time); }
    public static void ShakePosition(GameObject target, Vector3 amount, float time) { Add(target, Kind.Shake, amount, time); }

    public static void Stop(GameObject target)
    {
        foreach (Component c in target.GetComponents())
            if (c is iTween tween) tween.End();
    }

    static iTween Add(GameObject target, Kind kind, Vector3 to, float time)
    {
        foreach (Component c in target.GetComponents())
            if (c is iTween old && old.kind == kind) old.End();
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.to = to;
        tween.duration = time;
        Transform t = target.transform;
        tween.from = kind == Kind.Move || kind == Kind.Shake ? t.position : kind == Kind.Rotate ? t.eulerAngles : t.localScale;
        return tween;
    }

    void End()
    {
        stopped = true;
        Destroy(this);
    }

    void Update()
    {
        if (stopped) return;
        elapsed += Time.deltaTime;
        float t = duration <= 0 ? 1 : Mathf.Clamp(elapsed / duration, 0, 1);
        switch (kind)
        {
            case Kind.Move: transform.position = Vector3.Lerp(from, to, t); break;
            case Kind.Scale: transform.localScale = Vector3.Lerp(from, to, t); break;
            case Kind.Rotate:
                transform.eulerAngles = new Vector3(from.x + Mathf.DeltaAngle(from.x, to.x) * t, from.y + Mathf.DeltaAngle(from.y, to.y) * t, from.z + Mathf.DeltaAngle(from.z, to.z) * t);
                break;
            case Kind.Shake:
                float left = 1 - t;
                transform.position = t < 1 ? from + new Vector3(Random.Range(-to.x, to.x), Random.Range(-to.y, to.y), Random.Range(-to.z, to.z)) * left : from;
                break;
        }
        if (t < 1) return;
        End();
        if (oncomplete != null) gameObject.SendMessage(oncomplete, SendMessageOptions.DontRequireReceiver);
    }
}

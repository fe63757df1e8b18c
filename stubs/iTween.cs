// Stand-in for the iTween tween library: not iTween. MoveTo moves an object linearly to "position"
// (or to "x") over "time" seconds of game time, locally when "islocal" is true; a new move on the
// same object replaces the old one.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear
    }

    Vector3 from, to;
    float duration, elapsed;
    bool local;

    public static Hashtable Hash(params object[] pairs)
    {
        var hash = new Hashtable();
        for (int i = 0; i < pairs.Length; i += 2) hash[pairs[i]] = pairs[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween move = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
        move.local = args["islocal"] is true;
        move.from = move.local ? target.transform.localPosition : target.transform.position;
        move.to = args["position"] is Vector3 position ? position : new Vector3(Convert.ToSingle(args["x"]), move.from.y, move.from.z);
        move.duration = Convert.ToSingle(args["time"] ?? 1);
        move.elapsed = 0;
        move.enabled = true;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = Mathf.Clamp01(elapsed / duration);
        Vector3 now = from + (to - from) * t;
        if (local) transform.localPosition = now;
        else transform.position = now;
        if (t >= 1) enabled = false;
    }
}

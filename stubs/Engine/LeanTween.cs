// Stand-in for the LeanTween tweening library: a small working replacement. Tweens are linear, advance each frame
// from a MonoBehaviour of their own, and stop when their object is destroyed.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class LTDescr
{
    internal GameObject target;
    internal float time, delay, elapsed;
    internal int repeat;
    internal bool back;
    internal Func<Action<float>> begin;
    internal Action<float> apply;
    internal Action<object> onCompleteParam;
    internal object param;
    public Action onComplete;

    public LTDescr setOnComplete(Action action) { onComplete = action; return this; }
    public LTDescr setOnComplete(Action<object> action, object value) { onCompleteParam = action; param = value; return this; }
    public LTDescr setDelay(float d) { delay = d; return this; }

    // -1 repeats for ever; each repeat runs the tween back the other way.
    public LTDescr setRepeat(int r) { repeat = r; return this; }
}

public class LeanTween : MonoBehaviour
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();
    static LeanTween runner;

    // begin runs when the delay is over: it reads the start value and gives the setter for a time 0..1.
    static LTDescr Add(GameObject go, float time, Func<Action<float>> begin)
    {
        if (runner == null) runner = new GameObject("~LeanTween").AddComponent<LeanTween>();
        var d = new LTDescr { target = go, time = time, begin = begin };
        tweens.Add(d);
        return d;
    }

    void Update()
    {
        foreach (var d in tweens.ToList())
        {
            if (d.target == null) { tweens.Remove(d); continue; }
            d.elapsed += Time.deltaTime;
            if (d.elapsed < d.delay) continue;
            d.apply ??= d.begin();
            float t = d.time > 0 ? Mathf.Clamp01((d.elapsed - d.delay) / d.time) : 1;
            d.apply(d.back ? 1 - t : t);
            if (t < 1) continue;
            // Each repeat here runs the tween back the other way, whereas LeanTween's setRepeat,
            // unless ping-pong looping is set, starts each pass again from the start. With
            // setRepeat(2) the object goes there, back and there again: the count drops 2→1→0 over
            // three passes. The delay is not waited again between passes.
            if (d.repeat != 0)
            {
                if (d.repeat > 0) d.repeat--;
                d.back = !d.back;
                d.elapsed = d.delay;
                continue;
            }
            tweens.Remove(d);
            d.onComplete?.Invoke();
            d.onCompleteParam?.Invoke(d.param);
        }
    }

    public static LTDescr move(GameObject go, Vector3 to, float time) =>
        Add(go, time, () => { var from = go.transform.position; return t => go.transform.position = Vector3.Lerp(from, to, t); });

    public static LTDescr moveZ(GameObject go, float to, float time) => Add(go, time, () =>
    {
        float from = go.transform.position.z;
        return t => { var p = go.transform.position; p.z = Mathf.Lerp(from, to, t); go.transform.position = p; };
    });

    public static LTDescr moveLocalZ(GameObject go, float to, float time) => Add(go, time, () =>
    {
        float from = go.transform.localPosition.z;
        return t => go.transform.localPosition.z = Mathf.Lerp(from, to, t);
    });

    public static LTDescr moveLocalY(GameObject go, float to, float time) => Add(go, time, () =>
    {
        float from = go.transform.localPosition.y;
        return t => go.transform.localPosition.y = Mathf.Lerp(from, to, t);
    });

    public static LTDescr scale(GameObject go, Vector3 to, float time) =>
        Add(go, time, () => { var from = go.transform.localScale; return t => go.transform.localScale = Vector3.Lerp(from, to, t); });

    public static LTDescr rotate(GameObject go, Vector3 to, float time) =>
        Add(go, time, () => { var from = go.transform.rotation.eulerAngles; return t => go.transform.rotation = Euler(Vector3.Lerp(from, to, t)); });

    public static LTDescr rotateLocal(GameObject go, Vector3 to, float time) =>
        Add(go, time, () => { var from = go.transform.localRotation.eulerAngles; return t => go.transform.localRotation = Euler(Vector3.Lerp(from, to, t)); });

    public static LTDescr rotateAround(GameObject go, Vector3 axis, float add, float time) => Add(go, time, () =>
    {
        var from = go.transform.localRotation;
        return t => go.transform.localRotation = from * Quaternion.AngleAxis(add * t, axis);
    });

    static Quaternion Euler(Vector3 e) => Quaternion.Euler(e.x, e.y, e.z);

    // The object's Graphic, or else its SpriteRenderer.
    public static LTDescr alpha(GameObject go, float to, float time)
    {
        var g = go.GetComponent<Graphic>();
        var s = go.GetComponent<SpriteRenderer>();
        return Add(go, time, () =>
        {
            float from = g != null ? g.color.a : s.color.a;
            return t =>
            {
                if (g != null) g.color.a = Mathf.Lerp(from, to, t);
                else s.color.a = Mathf.Lerp(from, to, t);
            };
        });
    }

    public static LTDescr alpha(RectTransform rt, float to, float time) => alpha(rt.gameObject, to, time);

    public static LTDescr alphaText(RectTransform rt, float to, float time)
    {
        var text = rt.GetComponent<Text>();
        return Add(rt.gameObject, time, () => { float from = text.color.a; return t => text.color.a = Mathf.Lerp(from, to, t); });
    }
}

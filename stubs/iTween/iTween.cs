// Stand-in for iTween (outside code, not served by any registry).
using System;
using System.Collections;
using UnityEngine;

// Each tween is an iTween component on its target, advanced by its Update every frame. Hash keys are
// case-insensitive: time (default 1), delay, easetype (default easeOutExpo), name, islocal,
// position or x/y/z (MoveTo), from/to as float, Vector2, Vector3, Color or Rect (ValueTo),
// onupdate/oncomplete (+target, +params): methods called by name through SendMessage. ValueTo passes
// the current value to onupdate.
public class iTween : MonoBehaviour {
    /// <summary>
    /// Only six curves exist here, while iTween's EaseType also has sine, cubic, quart, circ, back,
    /// bounce, elastic, spring and others; an easetype string naming one of those makes Enum.Parse
    /// throw in this stub, where iTween accepts it.
    /// </summary>
    public enum EaseType { linear, easeInQuad, easeOutQuad, easeInOutQuad, easeInExpo, easeOutExpo }

    public string type;
    public string _name;
    public bool isRunning;

    Hashtable args;
    float time, delay, runningTime;
    EaseType easeType;
    bool isLocal, stopped;
    object from, to;

    public static Hashtable Hash(params object[] args) {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move"); }
    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, "value"); }

    public static void Stop(GameObject target) {
        foreach (var t in target.GetComponents<iTween>()) t.Dispose();
    }

    public static void StopByName(GameObject target, string name) {
        foreach (var t in target.GetComponents<iTween>()) if (t._name == name) t.Dispose();
    }

    static void Launch(GameObject target, Hashtable args, string type) {
        var a = new Hashtable();
        foreach (DictionaryEntry e in args)
            a[e.Key.ToString().ToLower()] = e.Value is int || e.Value is double ? Convert.ToSingle(e.Value) : e.Value;
        // A new move replaces the moves still running on the target; value tweens run side by side.
        if (type != "value")
            foreach (var t in target.GetComponents<iTween>()) if (t.type == type) t.Dispose();
        var tween = target.AddComponent<iTween>();
        tween.type = type;
        tween.args = a;
        tween._name = a["name"] as string;
        // Keys other than the ones read here, such as speed, looptype or orienttopath, are ignored
        // in this stub, unlike iTween, which uses speed in place of time and repeats or ping-pongs
        // a tween by looptype.
        tween.time = a.ContainsKey("time") ? (float)a["time"] : 1f;
        tween.delay = a.ContainsKey("delay") ? (float)a["delay"] : 0f;
        object ease = a["easetype"];
        tween.easeType = ease is EaseType ? (EaseType)ease : ease is string ? (EaseType)Enum.Parse(typeof(EaseType), (string)ease, true) : EaseType.easeOutExpo;
        tween.isLocal = a.ContainsKey("islocal") && (bool)a["islocal"];
        tween.from = a["from"];
        tween.to = a["to"];
    }

    void Dispose() {
        stopped = true;
        isRunning = false;
        enabled = false;
        Destroy(this);
    }

    void Begin() {
        isRunning = true;
        if (type != "move") return;
        Vector3 start = isLocal ? transform.localPosition : transform.position;
        Vector3 end = args.ContainsKey("position") ? (Vector3)args["position"] : start;
        if (args.ContainsKey("x")) end.x = (float)args["x"];
        if (args.ContainsKey("y")) end.y = (float)args["y"];
        if (args.ContainsKey("z")) end.z = (float)args["z"];
        from = start;
        to = end;
    }

    void Update() {
        if (stopped) return;
        if (delay > 0f) {
            delay -= Time.deltaTime;
            if (delay > 0f) return;
        }
        if (!isRunning) Begin();
        if (time > 0f && runningTime < time) {
            Apply(runningTime / time);
            CallBack("onupdate");
            runningTime += Time.deltaTime;
            return;
        }
        Apply(1f);
        if (type == "value") CallBack("onupdate");
        Dispose();
        CallBack("oncomplete");
    }

    void Apply(float percentage) {
        object value = Lerp(from, to, Ease(easeType, percentage));
        if (type == "value") {
            args["onupdateparams"] = value;
        } else if (isLocal) {
            transform.localPosition = (Vector3)value;
        } else {
            transform.position = (Vector3)value;
        }
    }

    static float Ease(EaseType ease, float t) {
        switch (ease) {
            case EaseType.easeInQuad: return t * t;
            case EaseType.easeOutQuad: return -t * (t - 2f);
            case EaseType.easeInOutQuad:
                t *= 2f;
                if (t < 1f) return 0.5f * t * t;
                t--;
                return -0.5f * (t * (t - 2f) - 1f);
            case EaseType.easeInExpo: return Mathf.Pow(2f, 10f * (t - 1f));
            case EaseType.easeOutExpo: return 1f - Mathf.Pow(2f, -10f * t);
            default: return t;
        }
    }

    static float L(float a, float b, float f) { return a + (b - a) * f; }

    static object Lerp(object a, object b, float f) {
        if (a is Vector3) {
            Vector3 u = (Vector3)a, v = (Vector3)b;
            return new Vector3(L(u.x, v.x, f), L(u.y, v.y, f), L(u.z, v.z, f));
        }
        if (a is Vector2) {
            Vector2 u = (Vector2)a, v = (Vector2)b;
            return new Vector2(L(u.x, v.x, f), L(u.y, v.y, f));
        }
        if (a is Color) {
            Color u = (Color)a, v = (Color)b;
            return new Color(L(u.r, v.r, f), L(u.g, v.g, f), L(u.b, v.b, f), L(u.a, v.a, f));
        }
        if (a is Rect) {
            Rect u = (Rect)a, v = (Rect)b;
            return new Rect(L(u.x, v.x, f), L(u.y, v.y, f), L(u.width, v.width, f), L(u.height, v.height, f));
        }
        return L(Convert.ToSingle(a), Convert.ToSingle(b), f);
    }

    void CallBack(string key) {
        var method = args[key] as string;
        if (method == null) return;
        var target = args[key + "target"] as GameObject;
        if (target == null) target = gameObject;
        target.SendMessage(method, args[key + "params"], SendMessageOptions.DontRequireReceiver);
    }
}

// Stand-in for iTween: RotateTo turns the object's z angle to the given value over the given time,
// ping-ponging when asked, on the engine stand-in's simulated time.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum LoopType { none, loop, pingPong }
    public enum EaseType { linear }

    float from, to, time, elapsed;
    LoopType loop;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    /// <summary>Linear, the short way round, from the angle the object has now.</summary>
    public static void RotateTo(GameObject target, Hashtable args)
    {
        var tween = target.AddComponent<iTween>();
        tween.from = target.transform.localEulerAngles.z;
        tween.to = tween.from + Mathf.DeltaAngle(tween.from, System.Convert.ToSingle(args["z"]));
        tween.time = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1;
        tween.loop = args.ContainsKey("looptype") ? (LoopType)args["looptype"] : LoopType.none;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float leg = elapsed / time;
        if (loop == LoopType.none && leg >= 1) { leg = 1; enabled = false; }
        int n = (int)leg;
        float p = loop == LoopType.none ? leg : leg - n;
        if (loop == LoopType.pingPong && n % 2 == 1) p = 1 - p;
        transform.localEulerAngles = new Vector3(0, 0, from + (to - from) * p);
    }
}

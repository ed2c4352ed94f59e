/*
 * Holds tween settings as typed fields, defaulting to a one-second linear tween with no delay in
 * world space, and ToHash flattens them into a string-keyed Hashtable.
 */
using System.Collections;
using UnityEngine;

public class iTweenParams
{
    public float delay = 0f;
    public string onComplete;
    public string onUpdate;
    public float time = 1f;
    public bool isLocal = false;
    public iTween.EaseType easeType = iTween.EaseType.linear;
    public GameObject onCompleteTarget;
    public GameObject onUpdateTarget;
    public Vector3 position;
    public Vector3 scale;
    public Vector3 rotation;
    public Color colorTo;

    public iTweenParams()
    {

    }

    public Hashtable ToHash()
    {
        Hashtable h = new Hashtable();
        h.Add("delay", this.delay);
        h.Add("time", this.time);
        h.Add("easetype", this.easeType);
        // Each callback's name and target are added only when the name is non-null, and the target
        // then goes in even if it is null.
        if(this.onUpdate != null)
        {
            h.Add("onUpdate", this.onUpdate);
            h.Add("onUpdateTarget", this.onUpdateTarget);
        }

        if (this.onComplete != null)
        {
            h.Add("onComplete", this.onComplete);
            h.Add("onCompleteTarget", this.onCompleteTarget);
        }

        h.Add("islocal", this.isLocal);
        // These three are always added, and any that were never set hold Vector3.zero.
        h.Add("position", this.position);
        h.Add("scale", this.scale);
        h.Add("rotation", this.rotation);

        return h;
    }
}

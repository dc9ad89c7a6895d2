/*
 * Base panel with a Show flag and empty Update and OnGUI hooks.
 */
using UnityEngine;
using UnityEngine.Profiling;



public class UEProfilerBase
{
    public bool Show;
    virtual public void Update() { }
    virtual public void OnGUI() { }

}

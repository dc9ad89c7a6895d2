// Stand-in for the Unity engine's SerializeField: marks a private field that Instantiate copies and a view binds.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}

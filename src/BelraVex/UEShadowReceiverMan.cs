using System.Collections.Generic;
using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// The shadow receivers of the scene; isShadowReceiverChanged tells the shadow manager to
    /// rebuild its receiver mesh.
    /// </summary>
    public class UEShadowReceiverMan
    {
        public static bool isShadowReceiverChanged;

        private static List<UEShadowReceiver> msLstReceiver = new List<UEShadowReceiver>();

        public static void Add(UEShadowReceiver receiver)
        {
            if (!msLstReceiver.Contains(receiver))
            {
                msLstReceiver.Add(receiver);
                isShadowReceiverChanged = true;
            }
        }

        public static void Remove(UEShadowReceiver receiver)
        {
            if (msLstReceiver.Remove(receiver))
            {
                isShadowReceiverChanged = true;
            }
        }

        /// <summary>
        /// The receivers whose position lies in bounds; the change flag is cleared.
        /// </summary>
        public static List<UEShadowReceiver> GetShadowReceiverMesh(Bounds bounds)
        {
            isShadowReceiverChanged = false;
            List<UEShadowReceiver> lst = new List<UEShadowReceiver>();
            for (int i = 0; i < msLstReceiver.Count; i++)
            {
                if (msLstReceiver[i] != null && bounds.Contains(msLstReceiver[i].transform.position))
                {
                    lst.Add(msLstReceiver[i]);
                }
            }
            return lst;
        }
    }
}

/*
 * Adds an extension that returns a transform's ancestors, nearest parent first up to the root; a
 * root transform yields an empty array.
 */
using UnityEngine;
using System.Collections.Generic;

public static class UnityExtension {
    public static Transform[] GetParents(this Transform transform) {
        Transform p = transform.parent;
        List<Transform> list = new List<Transform>();
        while (p != null) {
            list.Add(p);
            p = p.parent;
        }

        return list.ToArray();
    }
}

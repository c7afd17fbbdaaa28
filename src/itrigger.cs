/*
 * Contract for objects that react when a Unity Collision is passed to their ontrigger method.
 */
using UnityEngine;

public interface itrigger {
    void ontrigger(Collision col);
}

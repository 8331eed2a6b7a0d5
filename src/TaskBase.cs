/*
 * Requires a TaskItem on the same object and keeps a reference to it from Awake; subclasses
 * overriding Awake must call the base.
 */
using UnityEngine;

#pragma warning disable 1591

[RequireComponent(typeof(TaskItem))]
public abstract class TaskBase : MonoBehaviour {
    private TaskItem taskItem;

    protected virtual void Awake() {
        taskItem = GetComponent<TaskItem>();
    }

}
#pragma warning restore 1591

/*
 * Extends Unity's EventTrigger so a script can hang one click handler on any object. Get reuses
 * the object's trigger of this subclass or adds one, and a pointer click calls onClick with the
 * object, or does nothing when no handler is set.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 按钮点击事件监听
/// </summary>
public class EventTrigger : UnityEngine.EventSystems.EventTrigger
{
    public delegate void VoidDelegate(GameObject go);
    public VoidDelegate onClick;

    //获得物体上的监听，没有就添加一个
    public static EventTrigger Get(GameObject go)
    {
        EventTrigger trigger = go.GetComponent<EventTrigger>();
        if (trigger == null)
        {
            trigger = go.AddComponent<EventTrigger>();
        }
        return trigger;
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        if (onClick != null)
        {
            onClick(gameObject);
        }
    }
}

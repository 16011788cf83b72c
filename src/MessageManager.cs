/*
 * Event bus keyed by MessageType. Handlers for one type are chained into a single delegate.
 * SendMessage passes its params array as one object, so handlers cast it back to object[]. Sending
 * a type no one has registered does nothing.
 */
using System;
using System.Collections.Generic;

public class MessageManager : Singleton<MessageManager>
{
    private Dictionary<MessageType,Action<object>> keys=new Dictionary<MessageType, Action<object>>();

    public void AddListenner(MessageType type,Action<object> action)
    {
        if (keys.ContainsKey(type))
        {
            keys[type] += action;
        }
        else
        {
            keys.Add(type,action);
        }
    }

    public void RemoveListenner(MessageType type,Action<object> action)
    {
        if (keys.ContainsKey(type))
        {
            keys[type] -= action;
        }
    }

    public void SendMessage(MessageType type,params object[] arr)
    {
        if (keys.ContainsKey(type))
        {
            keys[type](arr);
        }
    }
}

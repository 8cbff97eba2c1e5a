/*
 * Provides a lazily created, process-wide event hub that maps each event's runtime type to one
 * multicast delegate. AddListener wraps the caller's typed delegate in an untyped one that casts
 * back to T. delegateLookup keeps that wrapper so RemoveListener can subtract the very same
 * instance. Raise dispatches only on the event's exact runtime type, so listeners for a base class
 * do not receive subclass events.
 */
using System;
using System.Collections.Generic;

public class GameEvent {}

public class Events
{
    static Events instanceInternal = null;
    public static Events instance
    {
        get
        {
            if (instanceInternal == null)
            {
                instanceInternal = new Events();
            }
            return instanceInternal;
        }
    }

    public delegate void EventDelegate<T>(T e) where T : GameEvent;
    delegate void EventDelegate(GameEvent e);

    Dictionary<Type, EventDelegate> delegates = new Dictionary<Type, EventDelegate>();

    /// <summary>
    /// Maps each caller's typed delegate to its wrapper; without it, removal could not find the
    /// wrapper instance to subtract from the multicast chain.
    /// </summary>
    Dictionary<Delegate, EventDelegate> delegateLookup = new Dictionary<Delegate, EventDelegate>();

    public void AddListener<T>(EventDelegate<T> del) where T : GameEvent
    {
        if (delegateLookup.ContainsKey(del))
        {
            return;
        }
        EventDelegate internalDelegate = (e) => del((T)e);
        delegateLookup[del] = internalDelegate;

        EventDelegate tempDel;
        if (delegates.TryGetValue(typeof(T), out tempDel))
        {
            delegates[typeof(T)] = tempDel += internalDelegate;
        }
        else
        {
            delegates[typeof(T)] = internalDelegate;
        }
    }

    public void RemoveListener<T>(EventDelegate<T> del) where T : GameEvent
    {
        EventDelegate internalDelegate;
        if (delegateLookup.TryGetValue(del, out internalDelegate))
        {
            EventDelegate tempDel;
            if (delegates.TryGetValue(typeof(T), out tempDel))
            {
                tempDel -= internalDelegate;
                // When the last wrapper is subtracted, the chain becomes null and the type's entry
                // is dropped, so Raise then finds nothing for that type.
                if (tempDel == null)
                {
                    delegates.Remove(typeof(T));
                }
                else
                {
                    delegates[typeof(T)] = tempDel;
                }
            }

            delegateLookup.Remove(del);
        }
    }

    public void Raise(GameEvent e)
    {
        EventDelegate del;
        if (delegates.TryGetValue(e.GetType(), out del))
        {
            del.Invoke(e);
        }
    }
}

using System;
using System.Collections.Generic;

/// <summary>
/// Runs one SKState of a context at a time; each state type is created once, on first use.
/// </summary>
public class SKStateMachine<T>
{
    private readonly T context;
    private readonly Dictionary<Type, SKState<T>> states = new Dictionary<Type, SKState<T>>();

    public SKState<T> currentState { get; private set; }

    public SKStateMachine(T context, SKState<T> initialState)
    {
        this.context = context;
        Register(initialState);
        currentState = initialState;
        currentState.begin();
    }

    private void Register(SKState<T> state)
    {
        state.setMachineAndContext(this, context);
        states[state.GetType()] = state;
    }

    /// <summary>
    /// Reason, then update, of the current state.
    /// </summary>
    public void update(float deltaTime)
    {
        currentState.reason();
        currentState.update(deltaTime);
    }

    /// <summary>
    /// Ends the current state and begins one of type R; staying in R changes nothing.
    /// </summary>
    public R changeState<R>() where R : SKState<T>, new()
    {
        SKState<T> next;
        if (!states.TryGetValue(typeof(R), out next))
        {
            next = new R();
            Register(next);
        }

        if (next != currentState)
        {
            currentState.end();
            currentState = next;
            currentState.begin();
        }

        return (R)next;
    }
}

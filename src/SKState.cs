using UnityEngine;


/// <summary>
/// Base for states run by SKStateMachine over a context T; subclasses implement update and may
/// override begin, reason and end.
/// </summary>
public abstract class SKState<T>
{
	internal int mecanimStateHash;

	// the state machine this state belongs to. it will be set by the SKStateMachine
	protected SKStateMachine<T> _machine;

	// the context this state operates on. it will be set by the SKStateMachine
	protected T _context;


	public SKState()
	{}


	/// <summary>
	/// Hashed with Animator.StringToHash so it can be compared with Animator state hashes.
	/// </summary>
	public SKState( string mecanimStateName ) : this( Animator.StringToHash( mecanimStateName ) )
	{}


	public SKState( int mecanimStateHash )
	{
	}


	/// <summary>
	/// Called from StateMachine when an instance of the state is created
	/// </summary>
	/// <param name="machine">Machine.</param>
	/// <param name="context">Context.</param>
	public void setMachineAndContext( SKStateMachine<T> machine, T context )
	{
		// Set by the machine after construction, so constructors must not use _machine or
		// _context.
		_machine = machine;
		_context = context;
	}


	/// <summary>
	/// This method is called once per frame by the state machine. The state machine takes care of requesting new state
	/// changes and calling the reason method as needed.
	/// </summary>
	/// <param name="deltaTime">Delta time.</param>
	public abstract void update( float deltaTime );


	/// <summary>
	/// Called by the state machine when the state switches to this one
	/// </summary>
	public virtual void begin()
	{}


	/// <summary>
	/// Called every update after the state machine has been updated. It can be used to decide on switching to a new state.
	/// </summary>
	public virtual void reason()
	{}


	/// <summary>
	/// Called by the state machine when the state machine changes away from this state
	/// </summary>
	public virtual void end()
	{}
}

/// <summary>
/// Holds an owner and a current state. ChangeState runs the old state's OnExit before the new
/// state's OnEnter, skipping null on either side, and Update forwards to the current state's
/// OnUpdate; NextState is only stored, never read here.
/// </summary>
public class FiniteStateMachine<T>
{
	private T owner;
	private FSMState<T> currentState;

	public FSMState<T> NextState { get; set; }

	public void Configure( T owner, FSMState<T> initialState )
	{
		this.owner = owner;
		ChangeState( initialState );
	}

	public void ChangeState( FSMState<T> newState )
	{
		if ( currentState != null )
		{
			currentState.OnExit( owner );
		}

		currentState = newState;

		if ( currentState != null )
		{
			currentState.OnEnter( owner );
		}
	}

	public void Update( )
	{
		if ( currentState != null )
		{
			currentState.OnUpdate( owner );
		}
	}

	public FSMState<T> GetState( )
	{
		return currentState;
	}
}

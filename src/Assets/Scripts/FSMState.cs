/*
 * Base for one state of a machine owned by a T: OnEnter, OnUpdate and OnExit each receive the
 * owner, and SetData stores an int that subclasses can read.
 */
using System;

public abstract class FSMState<T>
{
	protected int stateData;

	public abstract void OnEnter( T owner );

	public abstract void OnExit( T owner );

	public abstract void OnUpdate( T owner );

	public abstract String GetStateName( );

	public virtual void Abort( )
	{
	}

	public void SetData( int data )
	{
		stateData = data;
	}
}

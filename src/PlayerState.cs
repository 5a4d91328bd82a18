/*
 * Abstract base for player states with enter, update and exit steps.
 */
using UnityEngine;

abstract public class PlayerState
{
    abstract public void Enter();
    abstract public void Exit();
    abstract public void Update();
    
}

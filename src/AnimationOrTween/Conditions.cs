using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Whether the object is disabled once play ends, signed by the direction that must have
	/// finished.
	/// </summary>
	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
	
	/// <summary>
	/// Determines what happens when the tween is told to start playing while being disabled.
	/// </summary>
	
	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}
}

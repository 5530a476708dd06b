namespace AnimationOrTween
{
	/// <summary>
	/// Condition to use for disabling the actions after playback is finished.
	/// </summary>
	
	public enum DisableCondition
	{
		/// <summary>
		/// Values mirror Direction, -1 for reverse and 1 for forward.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}

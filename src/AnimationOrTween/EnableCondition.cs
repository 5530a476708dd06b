namespace AnimationOrTween
{
	/// <summary>
	/// Condition to use for enabling a disabled object before it gets played.
	/// </summary>
	
	public enum EnableCondition
	{
		/// <summary>
		/// DoNothing is 0, so it is the default for new fields.
		/// </summary>
		DoNothing = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2,
	}
}

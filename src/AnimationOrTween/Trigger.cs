namespace AnimationOrTween
{
	/// <summary>
	/// When the animation should be played.
	/// </summary>
	public enum Trigger
	{
		/// <summary>
		/// OnClick is 0 and the default; order sets the stored values.
		/// </summary>
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}
}

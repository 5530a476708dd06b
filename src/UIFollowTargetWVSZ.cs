/// <summary>
/// The project's own UI follower: NGUI's UIFollowTarget, which UseGUI finds to keep its prompt over a target.
/// </summary>
public class UIFollowTargetWVSZ : UIFollowTarget {}

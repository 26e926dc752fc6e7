/*
 * Three-way accept or reject outcome; None is zero, so an unset value reads None.
 */
namespace evlalin.ThirdParty.Ralsarex
{
	public enum AcceptRejectState
	{
		None = 0,
		Accepted = 1,
		Rejected = 2
	}
}

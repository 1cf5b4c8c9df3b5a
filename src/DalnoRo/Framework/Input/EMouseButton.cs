using System;

namespace DalnoRo.Framework.Input
{
	/// <summary>
	/// The four buttons that DirectInput's mouse state reports, one bit each, so that a set of held
	/// buttons is one value.
	/// </summary>
	[Flags]
	public enum EMouseButton
	{
		None = 0,
		Left = 1,
		Right = 2,
		Middle = 4,
		Button4 = 8
	}
}

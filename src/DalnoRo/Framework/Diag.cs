namespace DalnoRo.Framework
{
	/// <summary>
	/// Diagnostics: trace lines, and assertions that fail with a ManagedException.
	/// </summary>
	public static class Diag
	{
		public static void Trace(string p_message)
		{
			System.Diagnostics.Trace.WriteLine(p_message);
		}

		public static void Assert(bool p_condition)
		{
			if(!p_condition)
			{
				throw new ManagedException("Assertion failed.");
			}
		}
	}
}

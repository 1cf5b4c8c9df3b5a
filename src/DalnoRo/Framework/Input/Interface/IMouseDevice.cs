using System;

namespace DalnoRo.Framework.Input.Interface
{
	/// <summary>
	/// A mouse that is initialised for a window, updated once a frame and cleaned up at the end.
	/// </summary>
	public interface IMouseDevice
	{
		void init(IntPtr p_window);
		void update();
		void cleanup();
		CMouseState getState();
	}
}

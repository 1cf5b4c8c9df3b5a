using System;

namespace DalnoRo.Framework.Input.Interface
{
	/// <summary>
	/// A keyboard that is initialised for a window, updated once a frame and cleaned up at the end.
	/// </summary>
	public interface IKeyboardDevice
	{
		void init(IntPtr p_window);
		void update();
		void cleanup();
		CKeyboardState getState();
	}
}

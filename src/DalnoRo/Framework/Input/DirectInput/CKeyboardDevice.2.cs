using System;

namespace DalnoRo.Framework.Input.DirectInput
{
	public partial class CKeyboardDevice
	{
		/// <summary>
		/// Builds the key tables and creates the DirectInput keyboard and its raw data. The
		/// stand-in has no windows, so p_window is not bound to.
		/// </summary>
		public virtual unsafe void init(IntPtr p_window)
		{
			initTables();
			m_dxKeyboard = CDirectInput.CreateKeyboard();
			m_dxRawData = CDirectInput.CreateRawData();
			m_is_init = true;
		}
		/// <summary>
		/// Hands each key event read since the last update to the state, in order.
		/// </summary>
		public virtual unsafe void update()
		{
			if(m_is_init == false)
				return;
			while(CDirectInput.ReadKeyboard(m_dxKeyboard, m_dxRawData))
				_state.SetKeyState(_key[m_dxRawData->Code], m_dxRawData->Down);
		}
		public virtual unsafe void cleanup()
		{
			CDirectInput.Release(m_dxKeyboard);
			CDirectInput.Release(m_dxRawData);
			m_dxKeyboard = null;
			m_dxRawData = null;
			m_is_init = false;
		}
	}
}

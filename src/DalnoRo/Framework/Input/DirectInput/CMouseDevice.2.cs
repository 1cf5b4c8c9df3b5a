using System;
using DalnoRo.Framework.MathLib;

namespace DalnoRo.Framework.Input.DirectInput
{
	public partial class CMouseDevice
	{
		/// <summary>
		/// Creates the DirectInput mouse and its raw data. The stand-in has no windows, so p_window
		/// is not bound to.
		/// </summary>
		public virtual unsafe void init(IntPtr p_window)
		{
			m_dxMouse = CDirectInput.CreateMouse();
			m_dxRawData = CDirectInput.CreateRawData();
			m_is_init = true;
		}
		/// <summary>
		/// One frame: the motion since the last update, and a press or release for each button whose
		/// state changed.
		/// </summary>
		public virtual unsafe void update()
		{
			if(m_is_init == false)
				return;
			CDirectInput.ReadMouse(m_dxMouse, m_dxRawData);
			_state.EndFrame();
			_state.BeginFrame();
			if(m_dxRawData->X != 0 || m_dxRawData->Y != 0 || m_dxRawData->Z != 0)
				_state.ApplyMotion(new Vector2(m_dxRawData->X, m_dxRawData->Y), m_dxRawData->Z);
			for(int i = 0; i < 4; i++)
			{
				EMouseButton button = (EMouseButton)(1 << i);
				bool pressed = (m_dxRawData->Buttons[i] & 0x80) != 0;
				if(pressed && !_state.isPressed(button))
					_state.PressButton(button);
				else if(!pressed && _state.isPressed(button))
					_state.ReleaseButton(button);
			}
		}
		public virtual unsafe void cleanup()
		{
			CDirectInput.Release(m_dxMouse);
			CDirectInput.Release(m_dxRawData);
			m_dxMouse = null;
			m_dxRawData = null;
			m_is_init = false;
		}
	}
}

using System;
using System.Runtime.InteropServices;

namespace DalnoRo.Framework.Input.DirectInput
{
	/// <summary>
	/// A DirectX9 based mouse device. Implements the IMouseDevice interface.
	/// </summary>
	public partial class CMouseDevice 
		: Interface.IMouseDevice
		, IDisposable
	{
		private bool m_is_init;
		private unsafe InputDeviceHandle* m_dxMouse;
		private unsafe InputStateHandle* m_dxRawData;
		private CMouseState _state;

		/// <summary>
		/// Default Constructor
		/// </summary>
		public unsafe CMouseDevice()
		{
			m_is_init = false;
			m_dxMouse = null;
			m_dxRawData = null;    
			_state = new CMouseState();
		}
		/// <summary>
		/// cleanup runs only after a successful initialization; before that, the handles are still
		/// null.
		/// </summary>
		private void SafeDestroy()
		{
			if(m_is_init == true)
			{
				// if MouseDevice is initialized then uninitialize it
				cleanup();
			}
		}
		/// <summary>
		/// Get the mouse state
		/// </summary>
		/// <returns>mouse state</returns>
		public virtual CMouseState getState()
		{
			return _state;
		}
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool _bDisposing)
		{
			if(_bDisposing)
			{
				if(m_is_init == true)
				{
					// if MouseDevice is initialized then uninitialize it
					cleanup();
				}
			}
		}
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}

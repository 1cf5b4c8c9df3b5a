using System;
using System.Runtime.InteropServices;

namespace DalnoRo.Framework.Input.DirectInput
{
	/// <summary>
	/// A DirectX 9 based keyboard device. This implements the IKeyboardDevice interface.
	/// </summary>
	public partial class CKeyboardDevice 
		: Interface.IKeyboardDevice
		, IDisposable
	{
		private bool m_is_init;
		private int[] _virtual_key;
		private EKey[] _key;
		private unsafe InputDeviceHandle* m_dxKeyboard;
		private unsafe InputStateHandle* m_dxRawData;
		private CKeyboardState _state;

		/// <summary>
		/// Default Constructor
		/// </summary>
		public unsafe CKeyboardDevice()
		{
			m_is_init = false;
			m_dxKeyboard = null;
			m_dxRawData = null;
            _virtual_key = null;
            _key = null;
            _state = new CKeyboardState();
		}
		private void SafeDestroy()
		{
			if(m_is_init != false)
			{
				// if KeyboardDevice is initialized then uninitialize it
				cleanup();
			}
		}
		/// <summary>
		/// Get the Keyboard state
		/// </summary>
		/// <returns>keyboard state</returns>
		public virtual CKeyboardState getState()
		{
			return _state;
		}

		private void initTables()
		{
            // Entry i is the hardware code for key value i, with 145 entries that match the
            // keyboard state's array. Codes must be unique, or a later entry overwrites an earlier
            // one in the reverse table.
            _virtual_key = new int[]
			{
				0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11,
				12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23,
				24, 25, 26, 27, 28, 29, 30, 31, 32, 33, 34, 35,
				36, 37, 38, 39, 40, 41, 42, 43, 44, 45, 46, 47,
				48, 49, 50, 51, 52, 53, 54, 55, 56, 57, 58, 59,
				60, 61, 62, 63, 64, 65, 66, 67, 68, 69, 70, 71,
				72, 73, 74, 75, 76, 77, 78, 79, 80, 81, 82, 83,
				86, 87, 88, 100, 101, 102, 112, 115, 121, 123, 125, 126,
				141, 144, 145, 146, 147, 148, 149, 150, 151, 153, 156, 157,
				160, 161, 162, 164, 174, 176, 178, 179, 181, 183, 184, 197,
				199, 200, 201, 203, 205, 207, 208, 209, 210, 211, 219, 220,
				221, 222, 223, 227, 229, 230, 231, 232, 233, 234, 235, 236,
				237
			};

			//Map all input:
			_key = new EKey[0x100]; //All missing entries default to 0

			// Builds the reverse lookup, hardware code to key value. For example, code 100 sits at
			// position 84 and maps to (EKey)84.
			for(int i =0; i < 145;i++)
				_key[_virtual_key[i]] =(EKey) i;
		}
		/// <summary>
		/// The device is cleaned up only if it was initialized; a device that was never initialized
		/// has nothing to release.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool _bDisposing)
		{
			if(_bDisposing)
			{
				if(m_is_init != false)
				{
					// if KeyboardDevice is initialized then uninitialize it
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

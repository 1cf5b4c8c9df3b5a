using System;
using System.Runtime.InteropServices;

namespace DalnoRo.Framework.Input
{
	/// <summary>
	/// Base class events related to the keyboard. 
	/// </summary>
	public class CKeyboardEventArgs 
		: EventArgs
	{
	}
	/*!
	 *	The state of the keyboard. The state includes if the keys are pressed, which key was 
	 *	pressed last and which key was released last. This class generates keyboard events, 
	 *	as well.
	 */
	public class CKeyboardState 
		: IDisposable
	{
		/// <summary>
		/// the current states of the keys.
		/// </summary>
		private bool[] _keys;
		/// <summary>
		/// Key pressed last.
		/// </summary>
		private EKey _key_last_pressed;
		/// <summary>
		/// Key released last.
		/// </summary>
		private EKey _key_last_released;

		/// <summary>
		/// Default Constructor
		/// </summary>
		public CKeyboardState()
		{
			_key_last_pressed = EKey.None; 
			_key_last_released = EKey.None; 
			// init keys array
			_keys = new bool[145];
		}
		private void SafeDestroy()
		{
			
		}
		/// <summary>
		/// Returns if the specified key is pressed.
		/// </summary>
		/// <param name="p_key"></param>
		/// <returns></returns>
		[return:MarshalAs(UnmanagedType.U1)]
		public bool isPressed(EKey p_key)
		{
			return _keys[(int)p_key];
		}
		/// <summary>
		/// Get the key that was pressed the last frame.
		/// </summary>
		/// <returns>resulting key</returns>
		public EKey getLastKeyDown()
		{
			return _key_last_pressed;
		}
		/// <summary>
		/// Get the key released the last frame.
		/// </summary>
		/// <returns>resulting key</returns>
		public EKey getLastKeyUp()
		{
			return _key_last_released;
		}
		public event KeyboardEventHandler keyDown;
		protected void raise_keyDown(object value0, CKeyboardEventArgs value1)
		{
			if(keyDown!=null)keyDown(value0,value1);
		}
		public event KeyboardEventHandler keyUp;
		protected void raise_keyUp(object value0, CKeyboardEventArgs value1)
		{
			if(keyUp!=null)keyUp(value0,value1);
		}

#region PROTECTED
		/// <summary>
		/// Update the keyboard state.
		/// </summary>
		/// <param name="p_key">the key state to change.</param>
		/// <param name="p_pressed">state of the key, pass true for key pressed and false for key released.</param>
		internal void SetKeyState(EKey p_key,[MarshalAs(UnmanagedType.U1)] bool p_pressed)
		{
			if(p_pressed== true)
			{
				_key_last_pressed = p_key;
				_keys[(int)p_key] = true;
				raise_KeyDown();
			}
			else
			{
				_key_last_released = p_key;
				_keys[(int)p_key] = p_pressed;
				raise_KeyUp();
			}
		}
		/// <summary>
		/// raise the keyDown event
		/// </summary>
		private void raise_KeyDown()
		{
			KeyboardEventHandler h = keyDown;
			CKeyboardEventArgs e = new CKeyboardEventArgs();
			if( h != null )
			{
				// inform the linked object.
				h(this,e);
			}
		}
		/// <summary>
		/// raise the keyUp event
		/// </summary>
		private void raise_KeyUp()
		{
			KeyboardEventHandler h = keyUp;
			CKeyboardEventArgs e = new CKeyboardEventArgs();
			if( h != null )
			{
				// inform the linked object.
				h(this,e);
			}
		}
#endregion
#region IDisposable Members
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool _bDisposing)
		{
			if(_bDisposing)
			{
				SafeDestroy();
			}
		}
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
#endregion
	}
}

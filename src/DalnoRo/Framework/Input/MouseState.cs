using System;
using System.Runtime.InteropServices;
using DalnoRo.Framework.MathLib;

namespace DalnoRo.Framework.Input
{
	public class CMouseEventArgs :EventArgs
	{
		/// <summary>
		/// Default Constructor
		/// </summary>
		public CMouseEventArgs()
		{
		}
	}
	/*!
	 *	The state of the mouse. Contains the mouse position, wheel position, 
	 *	if the buttons are pressed and which button was pressed last. This 
	 *	class generates events for mouse movement and button clicks.
	 */
	public class CMouseState 
		: IDisposable
	{
		/// <summary>
		/// The position of the mouse.
		/// </summary>
		private Vector2 _pos;
		/// <summary>
		/// The velocity of the mouse.
		/// </summary>
		private Vector2 _vel;
		/// <summary>
		/// The current wheel position.
		/// </summary>
		private int _wheel_pos;
		/// <summary>
		/// The wheel velocity.
		/// </summary>
		private int _wheel_vel;
		/// <summary>
		/// All buttons of the mouse.
		/// </summary>
		private EMouseButton _buttons;
		/// <summary>
		/// All buttons from the last frame.
		/// </summary>
		private EMouseButton _buttons_old;
		/// <summary>
		/// The last button that was pressed down.
		/// </summary>
		private EMouseButton _button_last;

		/// <summary>
		/// Default Constructor
		/// </summary>
		public CMouseState()
		{
			_pos = Vector2.Zero;
			_vel = Vector2.Zero;
			_wheel_pos =0;
			_wheel_vel=0;
			_buttons = EMouseButton.None;
			_buttons_old = EMouseButton.None;
			_button_last = EMouseButton.None;
		}
		private void SafeDestroy()
		{
		}
#region INTROSPECTION
		/// <summary>
		/// Get the mouse position
		/// </summary>
		/// <returns>position vector</returns>
		public Vector2 getPosition()
		{
			return _pos;
		}
		/// <summary>
		/// Get the velocity
		/// </summary>
		/// <returns>valocity vector</returns>
		public Vector2 getVelocity()
		{
			return _vel;
		}
		/// <summary>
		/// get the wheel position
		/// </summary>
		/// <returns>wheel pos</returns>
		public int getWheelPosition()
		{
			return _wheel_pos;
		}
		/// <summary>
		/// Get the wheel velocity
		/// </summary>
		/// <returns>wheel vel</returns>
		public int getWheelVelocity()
		{
			return _wheel_vel;
		}
		/// <summary>
		/// return if a button is pressed
		/// </summary>
		/// <param name="p_button">button</param>
		/// <returns>true/false</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool isPressed(EMouseButton p_button)
		{
			return Convert.ToBoolean(_buttons & p_button);
		}
		/// <summary>
		/// Check if the mouse button was clicked. A mouse button is 
		/// considered clicked if it is pressed down and wasn't pressed the last frame.
		/// </summary>
		/// <param name="p_button">button to test</param>
		/// <returns>true if the button was clicked, false otherwise</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool wasHit(EMouseButton p_button)
		{
			bool bCurrent = Convert.ToBoolean(_buttons& p_button);
			bool bOld = Convert.ToBoolean(_buttons_old & p_button);
			return (bCurrent==true)&&(bOld==false);
		}
		/// <summary>
		/// Check if the mouse button was released. A mouse button is 
		/// considered released if it is not pressed and was pressed the last frame.
		/// </summary>
		/// <param name="p_button">button to test</param>
		/// <returns>true if the button was released, false otherwise</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool wasReleased(EMouseButton p_button)
		{
			bool bCurrent = Convert.ToBoolean(_buttons& p_button);
			bool bOld = Convert.ToBoolean(_buttons_old & p_button);
			return (bCurrent==false)&&(bOld==true);
		}
		/// <summary>
		/// A bit mask of all buttons held now; it is updated as soon as a press or release arrives,
		/// not at frame end.
		/// </summary>
		public EMouseButton getButtonStates()
		{
			return _buttons;
		}
		public EMouseButton getLastButtonStates()
		{
			return _button_last;
		}
#endregion
		public event MouseEventHandler mouseMoved;
		protected void raise_mouseMoved(object value0, CMouseEventArgs value1)
		{
			if(mouseMoved!=null)mouseMoved(value0,value1);
		}
		public event MouseEventHandler mouseButtonDown;
		protected void raise_mouseButtonDown(object value0, CMouseEventArgs value1)
		{
			if(mouseButtonDown!=null)mouseButtonDown(value0,value1);
		}
		public event MouseEventHandler mouseButtonUp;
		protected void raise_mouseButtonUp(object value0, CMouseEventArgs value1)
		{
			if(mouseButtonUp!=null)mouseButtonUp(value0,value1);
		}
#region PROTECTED
		/// <summary>
		/// Finish a frame: remember the buttons and reset the velocities.
		/// </summary>
		internal void EndFrame()
		{
			_buttons_old = _buttons;
			_vel = Vector2.Zero;
			_wheel_vel = 0;
		}
		/// <summary>
		/// Start a frame.
		/// </summary>
		internal void BeginFrame()
		{
		}
        /// <summary>
        /// Update the mouse state.
        /// </summary>
        /// <param name="_pos_delta">the new mouse velocity</param>
        /// <param name="_wheel_delta">the new wheel delta</param>
		internal void ApplyMotion(Vector2 _pos_delta, int _wheel_delta)
		{
			_vel = _pos_delta;		
			_pos = _pos + _pos_delta;
			_wheel_vel = _wheel_delta;
			_wheel_pos += _wheel_delta;
			raise_MouseMoved();
		}
        /// <summary>
        /// Mark a mouse button as pressed.
        /// </summary>
        /// <param name="p_button">the button to update.</param>
		internal void PressButton(EMouseButton p_button)
		{
			_buttons |= p_button;
			_button_last = p_button;
			raise_ButtonDown();
		}
        /// <summary>
        /// Mark a mouse button as released.
        /// </summary>
        /// <param name="p_button">the button to update.</param>
		internal void ReleaseButton(EMouseButton p_button)
		{
			_buttons &= ~p_button;
			raise_ButtonUp();
		}
		/// <summary>
		/// Raise the mouseMoved event.
		/// </summary>
		private void raise_MouseMoved()
		{
			MouseEventHandler h = mouseMoved;
			CMouseEventArgs e = new CMouseEventArgs();
			if( h != null )
			{
				// inform the linked object.
				h(this,e);
			}
		}
		/// <summary>
		/// raise the ButtonDown Event
		/// </summary>
		private void raise_ButtonDown()
		{
			MouseEventHandler h = mouseButtonDown;
			CMouseEventArgs e = new CMouseEventArgs();
			if( h != null )
			{
				// inform the linked object.
				h(this,e);
			}
		}
		/// <summary>
		/// Raise the ButtonUp event.
		/// </summary>
		private void raise_ButtonUp()
		{
			MouseEventHandler h = mouseButtonUp;
			CMouseEventArgs e = new CMouseEventArgs();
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
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion
	}
}

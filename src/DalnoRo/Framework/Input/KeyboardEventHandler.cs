namespace DalnoRo.Framework.Input
{
	/// <summary>
	/// Handles the keyDown and keyUp events of a keyboard state.
	/// </summary>
	public delegate void KeyboardEventHandler(object sender, CKeyboardEventArgs e);
}

namespace DalnoRo.Framework.Input
{
	/// <summary>
	/// Handles the mouseMoved, mouseButtonDown and mouseButtonUp events of a mouse state.
	/// </summary>
	public delegate void MouseEventHandler(object sender, CMouseEventArgs e);
}

using AldaRix.GameEngine.SilverLight;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// A listener of an object's mouse event (addEventListener); evt.target is the object.
    /// </summary>
    public delegate void MouseEventHandler(MouseEvent evt);
}

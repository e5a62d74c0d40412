namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// A scene event about one sprite (clicked, dead, killed).
    /// </summary>
    public delegate void SpriteNotifyEventHandler(object sender, SpriteNotifyEventArgs e);
}

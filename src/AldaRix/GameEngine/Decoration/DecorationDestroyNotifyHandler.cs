using System;

namespace AldaRix.GameEngine.Decoration
{
    /// <summary>
    /// Told when a decoration is destroyed (its effect ended or it was removed); the sender is the decoration.
    /// </summary>
    public delegate void DecorationDestroyNotifyHandler(object sender, EventArgs e);
}

using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// The game's information lines: each is kept, shown over the screen as an error too when asked
    /// (ShowGameInfoTypes.ErrAndBox), and announced by NotifyGameInfoMessage with the line as its
    /// EventArgs.
    /// </summary>
    public static class GGameInfocs
    {
        /// <summary>
        /// A line of game information.
        /// </summary>
        public class GameInfoMessage : EventArgs
        {
            public GameInfoTypeIndexes TypeIndex;
            public ShowGameInfoTypes ShowType;
            public string Text;
        }

        public static event EventHandler NotifyGameInfoMessage;

        public static readonly List<GameInfoMessage> GameInfoMessages = new List<GameInfoMessage>();

        public static void ClearEvents()
        {
            NotifyGameInfoMessage = null;
        }

        /// <summary>
        /// A line at a place on the screen; every caller here lets it go to its usual place (0, -1, -1).
        /// </summary>
        public static void AddGameInfoMessage(GameInfoTypeIndexes typeIndex, ShowGameInfoTypes showType, string text, int delay, int x = -1, int y = -1, int flag = 0)
        {
            AddGameInfoMessage(typeIndex, showType, text);
        }

        public static void AddGameInfoMessage(GameInfoTypeIndexes typeIndex, ShowGameInfoTypes showType, string text)
        {
            GameInfoMessage message = new GameInfoMessage { TypeIndex = typeIndex, ShowType = showType, Text = text };
            GameInfoMessages.Add(message);
            if (showType == ShowGameInfoTypes.ErrAndBox)
            {
                SystemErrorText.ShowErrorText(text);
            }
            if (null != NotifyGameInfoMessage)
            {
                NotifyGameInfoMessage(null, message);
            }
        }
    }
}

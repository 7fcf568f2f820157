using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Solitaire
{
    /// <summary>
    /// The Manager class that manages all the keyboard events.
    /// </summary>
    class KeyboardManager
    {
        #region Variables Declaration
        KeyboardState newKBState,
                      prevKBState;
        #endregion

        /// <summary>
        /// The contructor of the KeyboardManager class.
        /// </summary>
        public KeyboardManager()
        {
            newKBState = new KeyboardState();
            prevKBState = new KeyboardState();
        }
        /// <summary>
        /// Updates the KeyboardManager, sets the state, checks for F5 pressed.
        /// </summary>
        /// <param name="table">The table.</param>
        /// <param name="gameTime">The gameTime.</param>
        public void Update(Table table, GameTime gameTime)
        {
            newKBState = Keyboard.GetState();

            // Acting on release, not press, resets once for each press, however long F5 is held.
            if (prevKBState.IsKeyDown(Keys.F5) && newKBState.IsKeyUp(Keys.F5))
            { table.ResetGame(); }

            prevKBState = newKBState;
        }
    }
}

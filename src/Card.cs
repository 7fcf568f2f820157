using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Solitaire
{
    /// <summary>
    /// The card class.
    /// </summary>
    class Card : Sprite
    {
        #region Variable Declaration
        #region Fixed card properties
        private static Vector2 CARD_SCALE = new Vector2(0.4f,0.4f);
        private static Vector2 CARD_DIMENSIONS = new Vector2(100, 150);
        /// <summary>
        /// The origin is in texture pixels; with scale 0.4 a card draws centred on its position.
        /// </summary>
        private static Vector2 CARD_ORIGIN = new Vector2(125,180);
        public static Vector2 GET_ORIGIN
        {
            get { return CARD_ORIGIN * CARD_SCALE; }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Values 1 to 4 from the load loop; MoveIsLegal groups 1 to 2 apart from 3 to 4 by colour.
        /// </summary>
        public int Type
        {
            get { return type; }
        }

        public int Number
        {
            get { return number; }
        }

        public bool IsCovered
        {
            get { return isCovered; }
            set { isCovered = value; }
        }
        #endregion

        private int number;
        private int type;
        private bool isCovered;
        private Texture2D cardBack;
        #endregion

        /// <summary>
        /// The card's constructor.
        /// </summary>
        /// <param name="img">The card's texture.</param>
        /// <param name="c_pos">The card's current position.</param>
        /// <param name="d_pos">The card's destiniation position.</param>
        /// <param name="rot">The card's current rotation.</param>
        /// <param name="clr">The card's color filter.</param>
        /// <param name="number">The card's number.</param>
        /// <param name="type">The card's type (diamonds, hearts, etc).</param>
        /// <param name="isCovered">Is the card covered by another card?</param>
        /// <param name="cBack">The card back's texture.</param>
        /// <param name="zLoc">The card's z axis location.</param>
        public Card(Texture2D img, Vector2 c_pos, Vector2 d_pos, float rot, Color clr,
                    int number, int type, bool isCovered, Texture2D cBack, float zLoc)
            : base(img, c_pos, d_pos, rot, clr, zLoc)
        {
            this.number = number;
            this.type = type;
            this.isCovered = isCovered;
            this.cardBack = cBack;
        }

        /// <summary>
        /// Highlights that the card is selected or clears the highlights by going white/normal.
        /// </summary>
        /// <param name="high">Highlight the card?</param>
        internal void Highlight(bool high)
        {
            if (high)
                color = Color.Silver;
            else
                color = Color.White;
        }

        #region Xna Framework Events
        /// <summary>
        /// Updates the card position every frame to animate its movement.
        /// </summary>
        /// <param name="gameTime">The gameTime.</param>
        public override void Update(GameTime gameTime)
        {
            // One speed step per update; arrival is when curr_pos equals dest_pos.
            if (NeedsMoving())
            {
                curr_pos.X += speed.X;
                curr_pos.Y += speed.Y;
            }
        }

        /// <summary>
        /// Draws the card with its current information.
        /// </summary>
        /// <param name="gameTime">The gameTime.</param>
        /// <param name="spriteBatch">The spriteBatch.</param>
        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            if (isCovered)
            {
                spriteBatch.Draw(cardBack, curr_pos, null, color, rotation, CARD_ORIGIN, CARD_SCALE, SpriteEffects.None, zLocation);
            }
            else
            {
                spriteBatch.Draw(image, curr_pos, null, color, rotation, CARD_ORIGIN, CARD_SCALE, SpriteEffects.None, zLocation);
            }
        }
        #endregion
    }
}

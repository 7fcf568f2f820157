using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Solitaire
{
    /// <summary>
    /// The abstract class for animating sprites.
    /// </summary>
    abstract class Sprite
    {
        protected Texture2D image;
        /// <summary>
        /// A single shared Random keeps cards from getting the same tilt when created quickly.
        /// </summary>
        private static Random rand = new Random();

        //sprite positions and step
        protected Vector2 curr_pos, dest_pos, speed;
        protected float rotation;
        protected Color color;
        /// <summary>
        /// Duration is in update frames; speed is distance divided by it, so 4 frames moves 40 px
        /// at 10 px a frame.
        /// </summary>
        protected int duration = 4;     //30fps with 1/8 sec animations.
        protected float zLocation = 0.5f;

        #region Properties
        public int Duration
        {
            get { return duration; }
            set { duration = value; }
        }

        public float ZLocation
        {
            get { return zLocation; }
            set { zLocation = value; }
        }
        #endregion

        /// <summary>
        /// The Sprite constructor.
        /// </summary>
        /// <param name="img">The sprite's texture.</param>
        /// <param name="c_pos">The sprite's current position.</param>
        /// <param name="d_pos">The desitnation position must be sent to points further away.</param>
        /// <param name="rot">The rotation amount.</param>
        /// <param name="clr">The sprite's color filter.</param>
        /// <param name="zLoc">The sprite's z axis location.</param>
        public Sprite(Texture2D img, Vector2 c_pos, Vector2 d_pos, float rot, Color clr, float zLoc)
        {
            image = img;
            curr_pos = c_pos;
            dest_pos = d_pos;
            rotation = rot;
            color = clr;
            ZLocation = zLoc;
        }

        /// <summary>
        /// Animates moving the sprite to another location, either by the update class or
        /// by direct mouse intervention.
        /// </summary>
        /// <param name="destination">The new destination location of the object.</param>
        public void Move(Vector2 destination)
        {
            dest_pos = destination;
            UpdateSpeed();
            UpdateRotation();
        }

        /// <summary>
        /// Moves the sprite directly to the destination place without animations.
        /// </summary>
        /// <param name="destination">The new destination location of the object.</param>
        public void MoveImm(Vector2 destination)
        {
            curr_pos = destination;
            dest_pos = destination;
        }

        /// <summary>
        /// Helper function to update new rotation values.
        /// </summary>
        private void UpdateRotation()
        {
            // Tilt falls within plus or minus 1/16 radian.
            rotation = (float)((rand.NextDouble() - 0.5) / 8d);
        }

        /// <summary>
        /// Helper function to simplify the SetSpeed function by sending the sprite's
        /// new speed using the duration.
        /// </summary>
        protected void UpdateSpeed()
        {
            Vector2 dist = Vector2.Subtract(dest_pos, curr_pos);
            // Move must follow any Duration change, since speed is set here from the duration
            // current at that time.
            speed = Vector2.Divide(dist, duration);
        }

        /// <summary>
        /// Checks if we still have something to draw.
        /// </summary>
        public bool NeedsMoving()
        {
            // Exact float compare: speed steps can miss dest_pos, and the card then keeps moving
            // past it.
            if (curr_pos != dest_pos)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Virtual update function.
        /// </summary>
        public virtual void Update(GameTime gameTime) { }

        /// <summary>
        /// Virtual draw function.
        /// </summary>
        /// <param name="gameTime">The gameTime.</param>
        /// <param name="spriteBatch">The spriteBatch.</param>
        public virtual void Draw(GameTime gameTime, SpriteBatch spriteBatch) { }
    }
}

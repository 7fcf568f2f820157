using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Solitaire
{
    /// <summary>
    /// The parent class for stacks of cards.
    /// </summary>
    class Stack
    {
        #region Variables Delcaration
        /// <summary>
        /// Must match Table and Card CARD_DIMENSIONS, since hit rectangles and layout share these
        /// sizes.
        /// </summary>
        protected static Vector2 CARD_DIMENSIONS = new Vector2(100, 150);
        protected List<Card> cards = new List<Card>();
        protected Vector2 LOCATION, CARD_SPACING;

        protected bool dragging = false;
        protected int selectedIndex = 0;
        protected Vector2 mouseDifference = Vector2.Zero;
        #endregion

        /// <summary>
        /// Regular consturctor.
        /// </summary>
        public Stack() { }

        /// <summary>
        /// The contructor of the Stack class.
        /// </summary>
        /// <param name="Location">The location of the stack on the table.</param>
        /// <param name="spacing">The spacing between the stack's cards.</param>
        public Stack(Vector2 Location, Vector2 spacing)
        {
            cards = new List<Card>();
            LOCATION = Location;
            CARD_SPACING = spacing;
        }

        /// <summary>
        /// Adds a a card to the stack.
        /// </summary>
        /// <param name="card">The card to be added.</param>
        public virtual void addCard(Card card)
        {
            // Place the card before adding it, so Count is still its new index and the slot is
            // right.
            card.MoveImm(GetSlot(cards.Count));
            cards.Add(card);

            UpdateZLocation();
        }

        /// <summary>
        /// Adds a a card to the stack, and animates its movement.
        /// </summary>
        /// <param name="card">The card to be added.</param>
        /// <param name="aniMgr">The table's animation manager.</param>
        public virtual void addCard(Card card, ref AnimationManager aniMgr, int duration)
        {
            // The card must join the animation manager and Move before Add, so GetSlot(Count) is
            // the slot it will take.
            aniMgr.addCard(ref card, duration);
            card.Move(GetSlot(cards.Count));
            cards.Add(card);
            UpdateZLocation();
            cards.TrimExcess();
        }

        /// <summary>
        /// Removes a certain number of cards from the top of the stack.
        /// If the number specified is 0, removes all cards.
        /// </summary>
        /// <param name="number">The number of cards to be removed, 0 for all.</param>
        /// <returns>The removed cards. Null if none removed.</returns>
        public virtual List<Card> removeCards(int number)
        {
            List<Card> removed = new List<Card>();

            int count = cards.Count;
            // number 0 means all cards, in top-first order; asking for more than Count throws.
            if (number == 0 && cards.Count != 0)
            {   //if the number is 0, remove all cards.
                for (int i = count - 1; i >= 0; i--)
                {
                    removed.Add(cards[i]);
                    cards.RemoveAt(i);
                }
            }
            else if (cards.Count != 0)
            {   //otherwise, remove number cards.
                for (int i = 0; i < number; i++)
                {
                    removed.Add(cards[cards.Count - 1]);
                    cards.RemoveAt(cards.Count - 1);
                }
            }
            cards.TrimExcess();
            return removed;
        }

        /// <summary>
        /// Updates all the cards' Z locations according to their order in the stack.
        /// </summary>
        internal void UpdateZLocation()
        {
            foreach (Card crd in cards)
            {
                // Lower indices get larger depth, drawing further back: index 0 is 0.5, index 10
                // is 0.4; IndexOf makes this quadratic.
                crd.ZLocation = 0.5f - cards.IndexOf(crd) / 100f;
            }
        }

        /// <summary>
        /// Gets the rectangle covered by the stack of cards.
        /// </summary>
        /// <returns>The rectangle of the stack.</returns>
        public virtual Rectangle GetRect()
        {
            return new Rectangle((int)LOCATION.X - (int)CARD_DIMENSIONS.X / 2, (int)LOCATION.Y - (int)CARD_DIMENSIONS.Y / 2,
                (int)CARD_DIMENSIONS.X + (int)CARD_SPACING.X * (cards.Count - 1), (int)CARD_DIMENSIONS.Y + (int)CARD_SPACING.Y * (cards.Count - 1));
        }

        /// <summary>
        /// Returns a specific slot's location.
        /// </summary>
        /// <param name="index">The slot's index.</param>
        internal Vector2 GetSlot(int index)
        {
            return new Vector2(LOCATION.X + index * CARD_SPACING.X, LOCATION.Y + index * CARD_SPACING.Y);
        }

        /// <summary>
        /// Updates the stack.
        /// </summary>
        /// <param name="gameTime">The gameTime.</param>
        public virtual void Update(GameTime gameTime) { }

        /// <summary>
        /// Draws the stack.
        /// </summary>
        /// <param name="gameTime">The gameTime.</param>
        /// <param name="spriteBatch">The SpriteBatch.</param>
        public virtual void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            foreach (Card card in cards)
                card.Draw(gameTime, spriteBatch);
        }

        /// <summary>
        /// Returns the appropriate values when the mouse is moved in this stack.
        /// </summary>
        /// <param name="currentMS">The mouse state.</param>
        internal virtual void MouseMove(MouseState currentMS)
        {
            if (cards.Count != 0)
            {
                cards[cards.Count - 1].Highlight(true);
                selectedIndex = cards.Count - 1;
                // Depth 0.1 draws the hovered top card in front of every other stack.
                cards[selectedIndex].ZLocation = 0.1f;
            }
        }

        /// <summary>
        /// Returns the appropriate values when the mouse leaves this stack.
        /// </summary>
        internal void MouseLeft()
        {
            // -1 marks that this stack has no selection; MouseDrag and MouseReleased test it to do
            // nothing.
            selectedIndex = -1;
            foreach (Card crd in cards)
            {
                crd.Highlight(false);
                crd.ZLocation = 0.5f - cards.IndexOf(crd) / 100f;
            }
        }

        /// <summary>
        /// Handles LMouse clicks on the stack.
        /// </summary>
        /// <param name="mouseState">The mouse state.</param>
        /// <param name="table">The table.</param>
        internal virtual void MouseLClick(MouseState mouseState, ref Table table) { }

        /// <summary>
        /// Handles RMouse clicks on the stack.
        /// </summary>
        /// <param name="mouseState">The mouse state.</param>
        /// <param name="table">The table.</param>
        internal virtual void MouseRClick(MouseState mouseState, ref Table table)
        {
            if (cards.Count != 0)
            {
                // Remove only after SendHome accepts, since it has already taken the card.
                if (table.SendHome(cards[cards.Count - 1]))
                { cards.RemoveAt(cards.Count - 1); }
            }
        }

        /// <summary>
        /// Handles dragging the stack.
        /// </summary>
        /// <param name="currentMS">The mouse state.</param>
        /// <param name="table">The table.</param>
        internal virtual void MouseDrag(MouseState currentMS, ref Table table)
        {
            if (selectedIndex == -1) //the mouse was not on this stack when it was clicked, dont drag cards.
                return;

            for (int i = selectedIndex; i < cards.Count; i++)
                cards[i].MoveImm(new Vector2(currentMS.X + mouseDifference.X, currentMS.Y + mouseDifference.Y + ((i - selectedIndex) * CARD_SPACING.Y)));
        }

        /// <summary>
        /// Handles releasing the mouse while dragging a set of cards.
        /// </summary>
        /// <param name="currentMS">The mouse state.</param>
        /// <param name="table">The table.</param>
        /// <param name="destStack">The destination stack, must be setup properly first.</param>
        internal virtual void MouseReleased(MouseState currentMS, ref Table table, Stack destStack)
        {
            if (selectedIndex == -1) //the mouse was not on this stack when it was clicked, dont move cards.
                return;
            if (destStack == null) //the mouse was dropped outside a stack or the card was a single non-top card, restore the cards.
            {
                RestoreCards(ref table.aniManager);
                return;
            }

            if (destStack.cards.Count == 0)
            {   //if the destination is an empty column, return back if its height was less than 200px.
                // Empty stacks above Y 200 are the homes and spares row, so kings are sent back
                // from there.
                if (destStack.LOCATION.Y < 200)
                {
                    RestoreCards(ref table.aniManager);
                    return;
                }

                if (table.MoveIsLegal(cards[selectedIndex], null))
                {
                    // Cards are added bottom to top so the destination keeps their order; the
                    // source is cut only after every add.
                    for (int i = cards.Count, j = selectedIndex; j < i; j++)
                    {   //to move several cards, move the cards far away from the destination stack to the top till its depth is 0.
                        destStack.addCard(cards[j], ref table.aniManager, 4);
                    }
                    cards.RemoveRange(selectedIndex, cards.Count - selectedIndex);
                }
            }
            else
            {	//if the cards go back home, it's covered from here
                if (table.MoveIsLegal(cards[selectedIndex], destStack.cards[destStack.cards.Count - 1]))
                {   //place all the cards from selected index till the last card on the new stack.
                    for (int i = cards.Count, j = selectedIndex; j < i; j++)
                    {   //to move several cards, move the cards far away from the destination stack to the top till its depth is 0.
                        destStack.addCard(cards[j], ref table.aniManager, 4);
                    }
                    cards.RemoveRange(selectedIndex, cards.Count - selectedIndex);
                }
                else
                {   //if the destination is not acceptable, restore the cards.
                    RestoreCards(ref table.aniManager);
                }
            }
        }

        /// <summary>
        /// A shortcut function to restore the cards down below this stack when the user cancels selecting cards.
        /// </summary>
        /// <param name="aniMgr">The animation manager.</param>
        internal void RestoreCards(ref AnimationManager aniMgr)
        {
            // Each card goes back to its own slot over 2 frames.
            for (int i = selectedIndex; i < cards.Count; i++)
            {
                Card crd = cards[i];
                aniMgr.addCard(ref crd, 2);
                cards[i].Move(GetSlot(i));
            }
        }
    }
}

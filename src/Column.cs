using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Solitaire
{
    class Column : Stack
    {
        public Column(Vector2 offset, Vector2 spacing)
            : base(offset, spacing) { }

        /// <summary>
        /// Special mouse move functions for columns, calculates the card that the mouse is hovering.
        /// </summary>
        /// <param name="currentMS">The mouse state.</param>
        internal override void MouseMove(MouseState currentMS)
        {
            if (cards.Count != 0)
            {
                MouseLeft();                                //reset this column.
                // Row is the mouse Y divided by the 25 px fan, not relative to the column's own
                // position.
                selectedIndex = currentMS.Y / (int)CARD_SPACING.Y;  //find what index the mouse is hovering over.
                if(selectedIndex > cards.Count - 1)         //if the selected index is more than the cards on the column,
                    selectedIndex = cards.Count - 1;        //restore the selectedIndex to the last card in the column.

                // The offset keeps the grab point under the pointer while dragging, with the
                // scaled origin 125 by 180 at 0.4 giving 50 by 72.
                mouseDifference = Vector2.Subtract(Card.GET_ORIGIN, new Vector2(currentMS.X, currentMS.Y - (CARD_SPACING.Y * selectedIndex)));

                if (!cards[selectedIndex].IsCovered)
                {   //if the selected index points at an uncovered card, highlight all the cards from that point
                    //till the top of the column.
                    for (int i = selectedIndex; i < cards.Count; i++)
                    {
                        cards[i].Highlight(true);
                        // Highlighted run depths start at 0.2 and fall by 0.01 per index, in front
                        // of the other stacks.
                        cards[i].ZLocation = 0.2f - (i / 100f);
                    }
                }
                else if (selectedIndex == cards.Count - 1)
                {   //if the top card is covered highlight it and bring it to top.
                    cards[selectedIndex].Highlight(true);
                    cards[selectedIndex].ZLocation = 0.1f;
                }
                else
                    MouseLeft();
            }
        }

        /// <summary>
        /// Specific mouse LClick behviour for columns, uncovers covered cards.
        /// </summary>
        /// <param name="mouseState">The mouse state.</param>
        /// <param name="table">The table.</param>
        internal override void MouseLClick(MouseState mouseState, ref Table table)
        {
            if (cards.Count != 0)
            {
                // Only a click at or below the top card's row turns it face up.
                if (mouseState.Y > CARD_SPACING.Y * (cards.Count - 1))
                    cards[cards.Count - 1].IsCovered = false;
            }
        }
    }
}

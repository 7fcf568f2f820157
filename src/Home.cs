using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Solitaire
{
    class Home : Stack
    {
        /// <summary>
        /// -1 marks a home without a suit yet; SendHome sets it from the first ace.
        /// </summary>
        private int type = -1;              //Hold the type of the cards currently on the stack. (For initial draging restrictions)
        private int topNumber = -1;         //Hold the number of the top card. (For drag/drop restrictions)

        public Home(Vector2 Location, Vector2 spacing)
            : base(Location, spacing) { }

        /// <summary>
        /// Gets or Sets the stack's type.
        /// </summary>
        public int Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// Gets or Sets the stack's top number.
        /// </summary>
        public int TopNumber
        {
            // Computed from the cards, so an empty home reads -1 whatever was set.
            get
            {
                if (cards.Count == 0)
                    return -1;
                else
                    return cards[cards.Count - 1].Number;
            }
            set { topNumber = value; }
        }

        internal IEnumerable<Card> ReturnCards()
        {
            // The stack's own list is returned, not a copy.
            return cards;
        }
    }
}

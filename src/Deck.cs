using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Solitaire
{
    /// <summary>
    /// The deck stack, the bottom of the deck of cards.
    /// </summary>
    class Deck : Stack
    {
        /// <summary>
        /// The deck stack's constructor. Must contain the whole set of 52 cards.
        /// </summary>
        /// <param name="Location">The deck stack's location.</param>
        /// <param name="spacing">The deck stack's spacing.</param>
        public Deck(Vector2 Location, Vector2 spacing)
            : base(Location, spacing) { }

        /// <summary>
        /// Shuffles the deck and restores all the cards.
        /// </summary>
        public void shuffleCards()
        {
            // A new Random per shuffle uses the clock as seed, so two shuffles in the same tick
            // give the same order.
            Random rand = new Random();
            Card temp;
            List<Card> rCards = new List<Card>(cards);

            // Each position swaps with a random one from it to the end; a deck of any size but 52
            // throws or skips cards.
            for (int i = 0; i < 52; i++)
            {	//for every card, get a random one and swap them.
                int ranCrd = rand.Next(i, 52);
                temp = rCards[i];
                rCards[i] = rCards[ranCrd];
                rCards[ranCrd] = temp;
            }
            cards.Clear();
            // addCard places each card at its new slot by index.
            foreach (Card crd in rCards) { addCard(crd); }
            rCards.Clear();

            cards.TrimExcess();
            UpdateZLocation();
        }

        /// <summary>
        /// Deals the cards to the 7 columns, and covers all cards except at the top of the columns.
        /// </summary>
        public void dealCards(Table gTable, ref AnimationManager aniMgr)
        {
            // cur starts at 51, the top card, and is decremented per card dealt, so exactly 28
            // cards leave the deck.
            int j, i, cur = 51;
            for (i = 0; i < 7; i++)
            {
                // Only the first card dealt each pass is face up: pass i deals column i first,
                // which gets no more cards.
                cards[cur].IsCovered = false; //set the top of the deck as uncovered.
                for (j = i; j < 7; j++)
                {	//from the column specified by the variable i to the 7th column, add the cards.
                    gTable.Elements[j + 1].addCard(cards[cur], ref aniMgr, 4);
                    // Depth 0.2 keeps dealt cards in front while they fly, till the next depth
                    // update.
                    cards[cur].ZLocation = 0.2f;
                    cards.RemoveAt(cur--);
                }
            }
            cards.TrimExcess();
        }

        internal override void MouseLClick(MouseState mouseState, ref Table table)
        {
            if (cards.Count != 0)
            {
                cards[cards.Count - 1].IsCovered = false;
                cards[cards.Count - 1].Highlight(false);
                // Element 12 is the spare stack; the drawn card goes there face up.
                table.Elements[12].addCard(cards[cards.Count - 1], ref table.aniManager, 8);
                cards.RemoveAt(cards.Count - 1);
            }
            else
            {
                // With the deck empty, all spares return face down; removeCards(0) gives them top
                // first, so their order is flipped back.
                foreach (Card crd in table.Elements[12].removeCards(0))
                {
                    crd.IsCovered = true;
                    addCard(crd, ref table.aniManager, 2);
                }
            }
        }

        internal override void MouseRClick(MouseState mouseState, ref Table table)
        {
            Card temp;
            // removeCards returns an empty list for no spares, so [0] throws and the click does
            // nothing.
            try { temp = table.Elements[12].removeCards(1)[0]; }
            catch (ArgumentOutOfRangeException) { return; }
            temp.IsCovered = true;
            addCard(temp, ref table.aniManager, 4);
        }

        internal override void MouseReleased(MouseState currentMS, ref Table table, Stack destStack)
        {
            // The deck never accepts drops onto itself from dragging its cards.
            return;
        }

        internal void InitCard(int type, int number, Texture2D crdTex, Texture2D crdBack)
        {   //initiate cards, called before shuffling the deck.
            // Cards start face down at their slot index with the usual index-based depth.
            Card crd = new Card(crdTex, GetSlot(cards.Count), GetSlot(cards.Count), 0f, Color.White, number, type, true, crdBack, 0.5f - cards.Count / 100f);
            addCard(crd);
        }
    }
}

using System;
using System.Collections.Generic;

namespace Solitaire
{
    /// <summary>
    /// Moves queued cards one at a time: only the card at the head of the queue is updated each
    /// frame.
    /// </summary>
    class AnimationManager
    {
        /// <summary>
        /// A queue for animation creation
        /// </summary>
        Queue<Card> aniQueue;
        public AnimationManager() {
            aniQueue=new Queue<Card>();
        }
        /// <summary>
        /// Adds a card to the animation queue
        /// </summary>
        /// <param name="card">The card that needs animating</param>
        /// <param name="duration">The duration of the animation</param>
        public void addCard(ref Card card,int duration) {
            // The duration is set on the card itself, so queuing the same card again overwrites
            // the earlier value.
            card.Duration = duration;
            aniQueue.Enqueue(card);
        }
        /// <summary>
        /// Updates postion of cards waiting on the aniQueue
        /// </summary>
        /// <param name="gameTime"></param>
        public void Update(Microsoft.Xna.Framework.GameTime gameTime) {
            // A card is dequeued only on a frame after it stops needing movement, so the next card
            // starts one frame later.
            if(aniQueue.Count!=0){
                Card card=aniQueue.Peek();
                if(card.NeedsMoving())
                    card.Update(gameTime);
                else
                    aniQueue.Dequeue();
            }
        }
        /// <summary>
        /// List on cards at the end of the game
        /// </summary>
        List<Card> WinCards;
        /// <summary>
        /// Adds the cards to the queue
        /// </summary>
        /// <param name="all">cards in solitaire</param>
        internal void AnimateWin(List<Card> all)
        {
            // The cards are queued without setting a duration, so each keeps whatever duration it
            // last had for its first move.
            WinCards=all;
            foreach (Card card in all)
            {
                aniQueue.Enqueue(card);
            }
        }
        /// <summary>
        /// Animates Cards for winning
        /// </summary>
        /// <param name="gameTime"></param>
        internal void WinUpdate(Microsoft.Xna.Framework.GameTime gameTime)
        {
            if (aniQueue.Count != 0)
            {
                Card card = aniQueue.Peek();
                if (card.NeedsMoving())
                    card.Update(gameTime);
                else
                {
                    // Once a card has arrived it is sent to a random point with x in 0 to 949 and
                    // y in 0 to 699 and requeued at the back, so the win animation keeps cycling
                    // through the cards until the queue is emptied elsewhere.
                    Card c = aniQueue.Dequeue();
                    c.Move(new Microsoft.Xna.Framework.Vector2(rand.Next(950), rand.Next(700)));
                    addCard(ref c, 4);
                }
            }
        }
        /// <summary>
        /// Shared by all instances so repeated managers do not reseed from the same clock tick.
        /// </summary>
        static Random rand = new Random();
    }
}

using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Runtime.InteropServices;

namespace Solitaire
{
    /// <summary>
    /// The parent class for the game's table and its functions.
    /// </summary>
    class Table : DrawableGameComponent
    {
        #region Variables Declaration
        #region States
        /// <summary>
        /// Update moves starting to inGame after one deal; only CheckWin sets ending, and a new
        /// Table is needed to leave it.
        /// </summary>
        private enum gameState
        {
            starting,
            inGame,
            ending
        }
        #endregion

        #region Offsets and dimensions
        /// <summary>
        /// These offsets are card centres, since cards draw around their origin; GetRect subtracts
        /// half of CARD_DIMENSIONS to find the corner.
        /// </summary>
        private static Vector2 DECK_OFFSET = new Vector2(100, 100);
        private static Vector2 COLS_OFFSET = new Vector2(100, 275);
        private static Vector2 SPARE_OFFSET = new Vector2(240, 100);
        private static Vector2 HOME_OFFSET = new Vector2(520, 100);
        private static Vector2 CARD_DIMENSIONS = new Vector2(100, 150);
        private static Vector2 STACK_SPACING = new Vector2(0.5f,0.5f);
        private static Vector2 COLUMN_SPACING = new Vector2(0,25);
        #endregion

        private SpriteBatch spriteBatch;
        private Texture2D background;
        private Stack spares;
        private Deck deck;
        private gameState gState = gameState.starting;

        /// <summary>
        /// Raised when the table is disposed; Game1 builds the next Table on it.
        /// </summary>
        public event EventHandler Disposed;

        public AnimationManager aniManager = new AnimationManager();
        private MouseManager mouseManager = new MouseManager();
        private KeyboardManager keyboardManager = new KeyboardManager();

        /// <summary>
        /// Elements order is fixed and used by index elsewhere: 0 deck, 1 to 7 columns, 8 to 11
        /// homes, 12 spares.
        /// </summary>
        private Column[] cols = new Column[7];
        private Home[] home = new Home[4];
        public List<Stack> Elements = new List<Stack>();
        #endregion

        /// <summary>
        /// The constructor initializes some of the elements of the table.
        /// </summary>
        /// <param name="game">The main Game object.</param>
        public Table(Game game) 
            : base(game) 
        {
            // The add order below must keep the Elements layout, since dealCards uses j + 1,
            // SendHome and CheckWin use 8 to 11, and Deck uses 12.
            deck = new Deck(DECK_OFFSET, STACK_SPACING);
            Elements.Add(deck);

            for (int i = 0; i < 7; i++)
            {
                // Columns sit 140 px apart, card width 100 plus a 40 px gap: column 3 is at X =
                // 100 + 140 * 3 = 520.
                cols[i] = new Column(new Vector2(COLS_OFFSET.X + (CARD_DIMENSIONS.X + 40) * i, COLS_OFFSET.Y), COLUMN_SPACING);
                Elements.Add(cols[i]);
            }

            for (int i = 0; i < 4; i++)
            {
                // Homes use the same 140 px pitch from X = 520, so home 3 is at 940.
                home[i] = new Home(new Vector2(HOME_OFFSET.X + (CARD_DIMENSIONS.X + 40) * i, HOME_OFFSET.Y), STACK_SPACING);
                Elements.Add(home[i]);
            }

            spares = new Stack(SPARE_OFFSET, STACK_SPACING);
            Elements.Add(spares);
        }

        /// <summary>
        /// Initializes the table component.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
        }

        /// <summary>
        /// Loads all the textures for the table, including the cards.
        /// In case any of them is missing, it displays an error message.
        /// </summary>
        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(Game.GraphicsDevice);
            background = Game.Content.Load<Texture2D>("green-texture");
            
            try
            {    //try loading all the card textures.
                int j, i;
                Texture2D backCrd = Game.Content.Load<Texture2D>("00");
                for (i = 1; i <= 4; i++)
                    for (j = 1; j <= 13; j++)
                    {
                        // Content names join suit and rank as text, so suit 2 rank 11 loads "211";
                        // the back is "00".
                        Texture2D cardTexture = Game.Content.Load<Texture2D>(System.Convert.ToString(i) + (System.Convert.ToString(j)));
                        deck.InitCard(i, j, cardTexture, backCrd);
                    }
            }
            catch
            {   //throw a toy and scream.
                MessageBox(new IntPtr(0), "LANSALIX Solitaire is missing some or all of the content files. " +
                    "Please re-install the game to solve this issue. The game will exit now.", "Error Initializing Files", 0);
                Game.Exit();
                Enabled = false; //Exit comes after one more Update, which must not deal the cards.
                return;
            }
        }

        /// <summary>
        /// Updates all of the table's elements and the managers.
        /// </summary>
        /// <param name="gameTime">A GameTime object with the timing values.</param>
        public override void Update(GameTime gameTime)
        {
            switch (gState)
            {	//check the current game state.
                case gameState.starting: //if it's the starting state.
                    {
                        Start();
                        gState = gameState.inGame;
                        break;
                    }
                case gameState.inGame:
                    {   //if it's ingame, update all the elements including animations and mouse events.
                        // Animations update before input so a drag this frame works from positions
                        // already stepped.
                        aniManager.Update(gameTime);
                        mouseManager.Update(this, gameTime);
                        keyboardManager.Update(this, gameTime);
                        foreach (Stack stk in Elements) { stk.Update(gameTime); }
                        break;
                    }
                default: { //default to ending state, update animations and keyboard events.
                        aniManager.WinUpdate(gameTime);
                        keyboardManager.Update(this, gameTime);
                        break;
                    }
            }		//end of state checking
            base.Update(gameTime);
        }

        /// <summary>
        /// Shuffles the deck and deals the cards to the columns.
        /// </summary>
        private void Start()
        {
            deck.shuffleCards();
            deck.dealCards(this, ref aniManager);
        }

        /// <summary>
        /// Draws all the table's elements.
        /// </summary>
        /// <param name="gameTime">A GameTime object with the timing values.</param>
        public override void Draw(GameTime gameTime)
        {
            spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.NonPremultiplied);
            // Layer depth 1 with BackToFront sorting puts the background behind every card, whose
            // depths stay below 0.5.
            spriteBatch.Draw(background, new Rectangle(0, 0, 1024, 768), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 1f);
            foreach (Stack stk in Elements) { stk.Draw(gameTime, spriteBatch); }
            spriteBatch.End();

            base.Draw(gameTime);
        }

        #region Table Functions
        /// <summary>
        /// Sends a card to the corresponding Home stack.
        /// </summary>
        /// <param name="card">The card to send home.</param>
        /// <returns>Whether the card can be moved to a home stack.</returns>
        internal bool SendHome(Card card)
        {
            // Indices 8 to 11 are the four Home stacks, by the order the constructor adds them.
            for (int i = 8; i < 12; i++)
            {   //check all 4 home.
                // A home of a set suit takes only the next rank, e.g. top 4 accepts 5; an empty
                // home has TopNumber -1, so this fails for it.
                if (((Home)Elements[i]).Type == card.Type && (card.Number - ((Home)Elements[i]).TopNumber) == 1)
                {   //add this card if it's the right type and number.
                    card.Highlight(false);
                    Elements[i].addCard(card, ref aniManager, 8);
                    CheckWin();
                    return true;
                }
				else
				if (((Home)Elements[i]).TopNumber == -1 && card.Number == 1)
				{
					card.Highlight(false);
					Elements[i].addCard(card, ref aniManager, 8);
					((Home)Elements[i]).Type = card.Type;
					CheckWin();
					return true;
				}
            }
            return false;
        }

        /// <summary>
        /// Checks whether all Home stacks are full.
        /// </summary>
        private void CheckWin()
        {
            // The game is won only when all four homes have 13 on top.
            for (int i = 8; i < 12; i++)
            {   //check all 4 home.
                if (((Home)Elements[i]).TopNumber != 13)
                { return; }
            }
            
            //if all cards are sent home, end the game, animate the winning and prompt a reset.
            List<Card> cds = new List<Card>(52);
            for (int i = 8; i < 12; i++)
            {
                cds.AddRange(((Home)Elements[i]).ReturnCards());
            }
            // Setting ending stops mouse and stack updates; from then only the win animation and
            // F5 run.
            gState = gameState.ending;
            aniManager.AnimateWin(cds);
        }

        /// <summary>
        /// Resets the table, called when the user asks to start a new game.
        /// </summary>
        internal void ResetGame()
        {
            // Disposing raises Disposed, which Game1.ResetGame handles by building a new Table.
            Dispose();
        }

        /// <summary>
        /// Disposes the table and its sprite batch, and raises Disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (spriteBatch != null)
                spriteBatch.Dispose();
            base.Dispose(disposing);
            if (Disposed != null)
                Disposed(this, EventArgs.Empty);
        }

        /// <summary>
        /// Checks whether one card can be placed on top of another card according to the Solitaire rules.
        /// </summary>
        /// <param name="top">The card to be placed.</param>
        /// <param name="bottom">The card already there.</param>
        /// <returns>Whether this move is allowed.</returns>
        internal bool MoveIsLegal(Card top, Card bottom)
        {
            // An empty target takes only a king.
            if (bottom == null)     //check if the card can be moved to an empty space and if the card is the king.
                return ( top.Number == 13 );
            else
            {   //decreasing order
                if ( top.Number - bottom.Number == -1 )
                {   //alternating color
                    // Types above 2 form one colour and 1 to 2 the other, so a legal move needs
                    // one card from each group.
                    if(top.Type > 2 )
                        return ( bottom.Type <= 2);
                    else
                        return (bottom.Type > 2);
                }
                else
                    return false;
            }
        }
        #endregion

        [DllImport("user32.dll", EntryPoint = "MessageBox", CharSet = CharSet.Auto)]
        public static extern uint MessageBox(IntPtr hWnd, string text, string caption, uint type);
    }
}
